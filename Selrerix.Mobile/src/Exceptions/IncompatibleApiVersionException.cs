/*
 * Exception with no message that marks an incompatible API version.
 */
namespace Selrerix.Mobile.Exceptions;

public class IncompatibleApiVersionException : SelrerixException
{
    public IncompatibleApiVersionException()
    {
    }
}
