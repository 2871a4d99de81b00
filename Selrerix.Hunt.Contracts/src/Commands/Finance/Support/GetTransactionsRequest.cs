/*
 * Support-side paged transaction search. Every filter is nullable, so omitted filters stay null.
 * The lists let one query match several states, channels, methods or currencies, and the period
 * pair bounds a date range. Items are a slimmer TransactionDto than the single-transaction
 * response, with no USD figures, actor names or payment lines.
 */
using Selrerix.Finance;
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class GetTransactionsRequest : ISelrerixRequest<GetTransactionsResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }
    
    public int? PageSize { get; set; }
    
    /// <summary>
    /// OrderBy is a free string paired with the nullable OrderAsc direction, and neither one is
    /// required.
    /// </summary>
    public string? OrderBy { get; set; }
    
    public bool? OrderAsc { get; set; }
    
    public int? SrcAccountOwnerId { get; set; }
    
    public int? DstAccountOwnerId { get; set; }
    
    public IList<TransactionState>? States { get; set; }
    
    public IList<TransactionChannel>? Channels { get; set; }
    
    public IList<PaymentMethod>? PaymentMethods { get; set; }
    
    public IList<SelrerixCurrency>? Currencies { get; set; }
    
    /// <summary>
    /// MinPeriod and MaxPeriod are independent and nullable, so either bound can be given alone for
    /// an open-ended range.
    /// </summary>
    public DateTime? MinPeriod { get; set; }
    
    public DateTime? MaxPeriod { get; set; }
    
    /// <summary>
    /// UnsettledOnly has three states: null, true or false.
    /// </summary>
    public bool? UnsettledOnly { get; set; }
}

public class GetTransactionsResponse : PagedResponse<GetTransactionsResponse.TransactionDto>
{
    public class TransactionDto
    {
        public string PublicId { get; set; } = null!;
    
        public TransactionState State { get; set; }
        
        public TransactionChannel Channel { get; set; }
        
        public PaymentMethod PaymentMethod { get; set; }
        
        public SelrerixCurrency Currency { get; set; }
        
        public decimal PaymentAmount { get; set; }
        
        public decimal DebitAmount { get; set; }
        
        public decimal CreditAmount { get; set; }
        
        public decimal TransactionFee { get; set; }
        
        public decimal UnsettledAmount { get; set; }
        
        public bool TransactionFeeCoveredByPayer { get; set; }
        
        public DateTime CreatedOn { get; set; }
        
        public DateTime? StartedOn { get; set; }
        
        public DateTime? ChargedOn { get; set; }
        
        public DateTime? PaidOn { get; set; }
        
        public DateTime? RefundedOn { get; set; }
        
        public decimal RefundedAmount { get; set; }
        
        public DateTime? CancelledOn { get; set; }
        
        /// <summary>
        /// The source owner may be null, while the destination owner is initialised with null! and
        /// is expected to be filled.
        /// </summary>
        public AccountOwnerDto? SrcAccountOwner { get; set; }
        
        public AccountOwnerDto DstAccountOwner { get; set; } = null!;
        
        public bool PaidToPlatform { get; set; }
    }
}
