/*
 * Reads a hunt's state, whether it was sold out by hand, and which components are incomplete, for
 * the hunt id and the user name set in Extend.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class GetHuntStatusRequest : ISelrerixRequest<GetHuntStatusResponse>
{
    public void Extend(int huntId, string userName)
    {
        HuntId = huntId;
        UserName = userName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }
}

public class GetHuntStatusResponse : ISelrerixResponse
{
    public HuntState State { get; set; }
    
    public bool SoldOutManually { get; set; }

    [SingleFlagValue]
    public HuntComponents IncompleteComponents { get; set; }
}
