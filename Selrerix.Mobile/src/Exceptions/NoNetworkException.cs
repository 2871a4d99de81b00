namespace Selrerix.Mobile.Exceptions;

/// <summary>
/// The request never reached the server (transport failure). It is a ConnectionException of the
/// HttpError kind, so guarded commands report it as offline mode or a server connection issue.
/// </summary>
public class NoNetworkException : ConnectionException
{
    public NoNetworkException(string message, Exception innerException)
        : base(message, innerException, ConnectionExceptionType.HttpError)
    {
    }
}
