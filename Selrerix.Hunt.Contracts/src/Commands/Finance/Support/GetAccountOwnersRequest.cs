/*
 * Pages through account owners as AccountOwnerDto items, with an optional text query.
 */
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support
{
    public class GetAccountOwnersRequest : ISelrerixRequest<GetAccountOwnersResponse>, IPagedRequest
    {
        public int? PageIndex { get; set; }
        
        public int? PageSize { get; set; }
        
        public string? Query { get; set; }
    }

    public class GetAccountOwnersResponse : PagedResponse<AccountOwnerDto>
    {
    }
}
