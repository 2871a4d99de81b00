/*
 * DomainViolationException subtype for a remote server that was not found, taking the same message
 * and error strings.
 */
namespace Selrerix.Mobile.Exceptions;

public class RemoteServerNotFoundException : DomainViolationException
{
    public RemoteServerNotFoundException(string message, params string[] errors) : base(message, errors)
    {
    }
}
