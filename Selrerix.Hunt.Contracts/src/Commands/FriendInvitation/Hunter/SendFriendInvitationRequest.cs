/*
 * Sends a friend invitation to an email address; the sender's user name is set only through
 * Extend.
 */
namespace Selrerix.Hunt.Commands.FriendInvitation.Hunter;

public class SendFriendInvitationRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName {get;private set;}

    public string Email {get;set;}
}
