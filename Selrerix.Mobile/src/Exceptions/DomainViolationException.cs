/*
 * Domain-rule exception with a message plus error strings; Errors is empty if none are passed.
 */
namespace Selrerix.Mobile.Exceptions;

public class DomainViolationException : SelrerixException
{
    public DomainViolationException(string message, params string[] errors) : base(message)
    {
        Errors = errors;
    }

    public string[] Errors { get; }
}
