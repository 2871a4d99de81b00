/*
 * Abstract base of the app's exceptions, so one catch on it covers every subtype; its constructors
 * only forward to Exception.
 */
namespace Selrerix.Mobile.Exceptions;

/// <summary>
/// Custom root application exception.
/// </summary>
public abstract class SelrerixException : Exception
{
    public SelrerixException()
    {
    }

    public SelrerixException(string message)
        : base(message)
    {
    }

    public SelrerixException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
