/*
 * Exception that marks an unauthorized request, carrying only a message.
 */
namespace Selrerix.Mobile.Exceptions;

public class UnauthorizedException : SelrerixException
{
    public UnauthorizedException(string message) : base(message)
    {
    }
}
