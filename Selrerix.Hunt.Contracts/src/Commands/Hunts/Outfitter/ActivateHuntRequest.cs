/*
 * Outfitter-side activation of a hunt. Its three private-set values, the hunt id, UserName and
 * RealUserName, can only be filled through Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class ActivateHuntRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }


        public void Extend(int huntId, string userName, string realUserName)
        {
            HuntId = huntId;
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
