/*
 * Exception for an error response from the remote server. Every constructor keeps the HTTP status,
 * but each one builds the message differently and fills at most one of RemoteInfo and
 * ValidationProblemDetails.
 */
using System.Net;
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Exceptions;

public class RemoteServerException : SelrerixException
{
    /// <summary>
    /// The message uses the enum name, so HttpStatusCode.NotFound gives "Remote server returned
    /// NotFound".
    /// </summary>
    public RemoteServerException(HttpStatusCode httpStatus) : base($"Remote server returned {httpStatus}")
    {
        StatusCode = httpStatus;
    }
    
    public RemoteServerException(HttpStatusCode httpStatus, string message) : base(message)
    {
        StatusCode = httpStatus;
    }
    
    public RemoteServerException(HttpStatusCode httpStatus, RemoteExceptionInfo remoteExceptionInfo) : base(remoteExceptionInfo.ExceptionMessage)
    {
        StatusCode = httpStatus;
        RemoteInfo = remoteExceptionInfo;
    }
    
    /// <summary>
    /// Falls back to "Remote server error" when the problem details have no Title.
    /// </summary>
    public RemoteServerException(HttpStatusCode httpStatus, ValidationProblemDetails validationProblem) : base(validationProblem.Title ?? "Remote server error")
    {
        StatusCode = httpStatus;
        ValidationProblemDetails = validationProblem;
    }

    public HttpStatusCode StatusCode { get; }
    
    public RemoteExceptionInfo RemoteInfo { get; }
    
    public ValidationProblemDetails? ValidationProblemDetails { get; }
}
