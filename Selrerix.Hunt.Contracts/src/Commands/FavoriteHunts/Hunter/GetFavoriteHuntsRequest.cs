/*
 * Pages through a user's favorite hunts as HuntSearchResultDto items. The user name comes through
 * Extend, and Currency is set by the caller, holding its type's default when omitted.
 */
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Commands.FavoriteHunts.Hunter
{
    public class GetFavoriteHuntsRequest : ISelrerixRequest<GetFavoriteHuntsResponse>, IPagedRequest
    {
        public string UserName { get; private set; } = null!;
        
        public SelrerixCurrency Currency { get; set; }
        
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }

        public void Extend(string userName) => UserName = userName;
    }

    public class GetFavoriteHuntsResponse : PagedResponse<HuntSearchResultDto>
    {
    }
}
