/*
 * Creates a hunt from a name, territory and package flag. Extend takes only the two user names and
 * no hunt id.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class CreateHuntRequest : ISelrerixRequest<CreateHuntResponse>
    {
        public string UserName { get; private set; }
        public string RealUserName { get; private set; }
        public string Name { get; set; }
        public int TerritoryId { get; set; }
        /// <summary>
        /// Nullable, so the sales market may be left unset, unlike on CopyHuntRequest.
        /// </summary>
        public int? SalesMarketId { get; set; }
        public bool IsPackage { get; set; }


        public void Extend(string userName, string realUserName)
        {
            UserName = userName;
            RealUserName = realUserName;
        }
    }
}
