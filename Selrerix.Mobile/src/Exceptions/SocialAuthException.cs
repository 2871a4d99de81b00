/*
 * Social sign-in failure whose Error holds the same text as the message, plus the inner exception.
 */
namespace Selrerix.Mobile.Exceptions;

public class SocialAuthException : SelrerixException
{
    public SocialAuthException(string error, Exception innerException)
        : base(error, innerException)
    {
        Error = error;
    }

    public string Error { get; }
}
