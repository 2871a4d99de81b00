/*
 * Unpaged animal listing request with optional territory, sales market and query text filters.
 * UserName comes from Extend.
 */
namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class GetAnimalsRequest : ISelrerixRequest<GetAnimalsResponse>
    {
        public string UserName { get; private set; }
        public int? TerritoryId { get; set; }
        public int? SalesMarketId { get; set; }
        public string Query { get; set; }

        public void Extend(string userName)
        {
            UserName = userName;
        }
    }
}
