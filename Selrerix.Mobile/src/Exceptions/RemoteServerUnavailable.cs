/*
 * Exception with a fixed message that marks the remote server as unavailable.
 */
namespace Selrerix.Mobile.Exceptions;

public class RemoteServerUnavailable : SelrerixException
{
    public RemoteServerUnavailable() : base("Remote server is unavailable")
    {
    }
}
