namespace Selrerix.Hunt.Droid.Infrastructure;

public static class BoolExtensions
{
    /// <summary>
    /// Runs the action only when the value is true.
    /// </summary>
    public static void IsTrue(this bool value, Action action)
    {
        if (value) action();
    }
}
