using System.Linq;

// Beside the other app exceptions, which WebApiService and its catchers already import.
namespace Selrerix.Mobile.Exceptions;

/// <summary>
/// One error line of a server answer.
/// </summary>
public class RemoteError
{
    public string Description { get; set; }
}

/// <summary>
/// Thrown by WebApiService for every non-2xx answer. It is a DomainViolationException, so guarded
/// commands show its Errors and callers catching domain errors (e.g. a wrong pin) see it.
/// </summary>
public class RemoteException : DomainViolationException
{
    /// <summary>
    /// A parsed error body: its title and error lines. Without lines the title is the error.
    /// </summary>
    public RemoteException(string title, RemoteError[] errors)
        : base(title, ErrorTexts(title, errors?.Select(x => x?.Description).ToArray()))
    {
        RemoteErrors = errors ?? [];
    }

    /// <summary>
    /// A body that could not be parsed: the raw content, the HTTP status and a readable text.
    /// </summary>
    public RemoteException(string message, string content, int statusCode, string error)
        : base(message, ErrorTexts(message, [error]))
    {
        Content = content;
        StatusCode = statusCode;
        RemoteErrors = Errors.Select(x => new RemoteError { Description = x }).ToArray();
    }

    public string Title => Message;

    public RemoteError[] RemoteErrors { get; }

    public string Content { get; }

    public int? StatusCode { get; }

    private static string[] ErrorTexts(string title, string[] errors)
    {
        var texts = errors?.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray() ?? [];
        return texts.Length > 0 ? texts : [title];
    }
}
