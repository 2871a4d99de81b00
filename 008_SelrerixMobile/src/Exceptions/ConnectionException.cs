namespace Selrerix.Mobile.Exceptions;

public enum ConnectionExceptionType
{
    Timeout,
    HttpError
}

/// <summary>
/// Failure to reach the server; ExceptionType tells a timeout from an HTTP error.
/// </summary>
public class ConnectionException : SelrerixException
{
    public ConnectionException(string? message, Exception? innerException, ConnectionExceptionType exceptionType) :
        base(message, innerException)
    {
        ExceptionType = exceptionType;
    }

    public ConnectionExceptionType ExceptionType { get; }
}
