/*
 * Requests the details of a friend invitation, optionally for one friend, and returns the
 * invitation id, the invitation URL and the friend.
 */
using Selrerix.Hunt.Dto;
using System;

namespace Selrerix.Hunt.Commands.FriendInvitation.Hunter;

public class GetFriendInvitationDetailsRequest : ISelrerixRequest<GetFriendInvitationDetailsResponse>
{
    public void Extend(string optionalUserName)
    {
        OptionalUserName = optionalUserName;
    }

    public string OptionalUserName { get; private set; }

    /// <summary>
    /// Nullable, so leaving it unset is distinct from sending an empty Guid.
    /// </summary>
    public Guid? FriendId { get; set; }
}

public class GetFriendInvitationDetailsResponse : ISelrerixResponse
{
    public Guid? InvitationId { get; set; }

    public string InvitationUrl { get; set; }

    public UserDto Friend { get; set; }
}
