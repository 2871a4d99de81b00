/*
 * Support-side paged payment search with optional sort field and direction, and filters for owner,
 * type, paid state and payability, a text query and a currency. Each item extends the shared
 * PaymentDto.
 */
using Selrerix.Finance;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class GetPaymentsRequest : ISelrerixRequest<GetPaymentsResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }
    
    public int? PageSize { get; set; }
    
    public string? OrderBy { get; set; }
    
    public bool? OrderAsc { get; set; }
    
    public int? SrcAccountOwnerId { get; set; }
    
    public int? DstAccountOwnerId { get; set; }
    
    public IList<PaymentType>? Types { get; set; }
    
    public bool? IsPaid { get; set; }
    
    /// <summary>
    /// Currency is the only non-nullable filter, so it always has a value, its type's default when
    /// omitted.
    /// </summary>
    public SelrerixCurrency Currency { get; set; }
    
    public string? Query { get; set; }
    
    public bool? CanBePaid { get; set; }
}

public class GetPaymentsResponse : PagedResponse<GetPaymentsResponse.PaymentDto>
{
    /// <summary>
    /// The nested class hides the base name, so the base is referred to by its qualified name
    /// Hunt.Dto.Finance.PaymentDto.
    /// </summary>
    public class PaymentDto : Hunt.Dto.Finance.PaymentDto
    {
        public AccountOwnerDto? SrcOwner { get; set; }

        public AccountOwnerDto DstOwner { get; set; } = null!;

        public DateTime CreatedOn { get; set; }
        
        public string CreatedBy { get; set; } = null!;
    }
}
