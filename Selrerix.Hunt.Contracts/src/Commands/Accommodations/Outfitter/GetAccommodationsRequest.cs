/*
 * Request listing accommodations with optional territory, sales market and text filters. It has no
 * paging fields, and UserName is set only through Extend.
 */
namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class GetAccommodationsRequest : ISelrerixRequest<GetAccommodationsResponse>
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
