/*
 * Copies an existing hunt under a new Name into the given territory and sales market. The source
 * hunt id and both user names are set through Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class CopyHuntRequest : ISelrerixRequest<CopyHuntResponse>
    {
        public int HuntId { get; private set; }
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public string Name { get; set; }
        public int TerritoryId { get; set; }
        /// <summary>
        /// Not nullable here, unlike SalesMarketId on CreateHuntRequest.
        /// </summary>
        public int SalesMarketId { get; set; }
        public bool IsPackage { get; set; }


        public void Extend(int huntId, string userName, string realUserName)
        {
            HuntId = huntId;
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
