/*
 * Marks a hunt as sold out; the hunt id, the user name and the real user name are set only through
 * Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class MarkHuntAsSoldOutRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName, string realUserName)
    {
        HuntId = huntId;
        UserName = userName;
        RealUserName = realUserName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public string RealUserName { get; private set; }
}
