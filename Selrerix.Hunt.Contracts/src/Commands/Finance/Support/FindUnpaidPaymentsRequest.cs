/*
 * Searches unpaid payments for an amount in a currency, optionally limited to one source account
 * owner. It returns groups, each with a currency, an account owner, two totals and a delta.
 */
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class FindUnpaidPaymentsRequest : ISelrerixRequest<FindUnpaidPaymentsResponse>
{
    public int? SrcAccountOwnerId { get; set; }
    
    public SelrerixCurrency Currency { get; set; }
    
    public decimal Amount { get; set; }
}

public class FindUnpaidPaymentsResponse : ISelrerixResponse
{
    public List<PaymentGroupDto> Items { get; set; } = null!;

    public class PaymentGroupDto
    {
        public SelrerixCurrency Currency { get; set; }
        
        public decimal Total { get; set; }
        
        public decimal TotalInUserCurrency { get; set; }
        
        public decimal Delta { get; set; }
        
        public AccountOwnerDto AccountOwner { get; set; } = null!;

        /// <summary>
        /// Payments is nullable, so a group may come without its payment list.
        /// </summary>
        public List<PaymentDto>? Payments { get; set; }
    }
}
