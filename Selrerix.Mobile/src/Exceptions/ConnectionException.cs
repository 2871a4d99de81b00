/*
 * Exception for failed connections, tagged with a ConnectionExceptionType; the two-argument
 * constructor picks the type from the inner exception.
 */
namespace Selrerix.Mobile.Exceptions;

public enum ConnectionExceptionType
{
    Timeout,
    HttpError,
    Cancelled
}

public class ConnectionException : SelrerixException
{
    public ConnectionException(string? message, Exception? innerException, ConnectionExceptionType exceptionType) :
        base(message, innerException)
    {
        ExceptionType = exceptionType;
    }

    /// <summary>
    /// An OperationCanceledException inner exception, or a subclass such as TaskCanceledException,
    /// becomes Timeout; any other inner exception, including null, becomes HttpError.
    /// </summary>
    public ConnectionException(string? message, Exception? innerException) :
        this(message, innerException, innerException is OperationCanceledException ? ConnectionExceptionType.Timeout : ConnectionExceptionType.HttpError)
    {
    }

    public ConnectionExceptionType ExceptionType { get; }
}
