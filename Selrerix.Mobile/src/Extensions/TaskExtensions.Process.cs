namespace Selrerix.Mobile.Extensions;

public static partial class TaskExtensions
{
    /// <summary>
    /// Hands every inner exception of type TException to the handler (none: they are only
    /// observed). Other exceptions are swallowed too, unless throwUnhandled is set: then they are
    /// rethrown together as an AggregateException from the continuation.
    /// </summary>
    private static void ProcessTaskException<TException>(AggregateException? exception,
        Action<TException>? handler, bool throwUnhandled)
        where TException : Exception
    {
        exception?.Flatten().Handle(inner =>
        {
            if (inner is not TException matched)
                return !throwUnhandled;

            handler?.Invoke(matched);
            return true;
        });
    }
}
