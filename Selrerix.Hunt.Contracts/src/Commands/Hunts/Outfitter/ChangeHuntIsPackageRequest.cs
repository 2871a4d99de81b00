/*
 * Switches a hunt's IsPackage flag. IsPackage is the only publicly settable value; the hunt id and
 * both user names come from Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class ChangeHuntIsPackageRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        /// <summary>
        /// Reads false when it is not assigned.
        /// </summary>
        public bool IsPackage { get; set; }


        public void Extend(int huntId, string userName, string realUserName)
        {
            HuntId = huntId;
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
