namespace Selrerix.Hunt.Localization;

/// <summary>
/// The app's texts that view models read by name.
/// </summary>
public static class Localization
{
    public const string ProfilePassword = "Password";
    public const string ProfilePasswordConfirmation = "Confirm password";
    public const string AllFieldsShouldBeFilled = "All fields should be filled";
}
