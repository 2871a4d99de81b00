/*
 * Exception that marks an incompatible user role, carrying only a message.
 */
namespace Selrerix.Mobile.Exceptions;

public class IncompatibleUserRoleException : SelrerixException
{
    public IncompatibleUserRoleException(string message) : base(message)
    {
    }
}
