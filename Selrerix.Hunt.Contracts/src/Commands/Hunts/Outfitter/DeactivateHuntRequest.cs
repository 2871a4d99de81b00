/*
 * Outfitter-side deactivation of a hunt. The hunt id, UserName and RealUserName are private-set
 * and can only be filled through Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class DeactivateHuntRequest : ISelrerixRequest<VoidResponse>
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
