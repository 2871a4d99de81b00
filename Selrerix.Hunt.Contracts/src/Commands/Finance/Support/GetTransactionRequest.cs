/*
 * Reads one transaction by its string id and returns its full record. This covers state, channel,
 * method and currency, and amounts for payment, debit, credit, fee and refund, each paired with a
 * USD figure. It also gives who acted and when at each lifecycle step, the source and destination
 * owners, and the linked payments. Each PaymentTransactionDto shows one payment's share in
 * transaction currency, payment currency and USD, for the gross amount, the destination amount and
 * the platform fee.
 */
using Selrerix.Finance;
using Selrerix.Hunt.Dto.Finance;

namespace Selrerix.Hunt.Commands.Finance.Support;

public class GetTransactionRequest : ISelrerixRequest<GetTransactionResponse>
{
    public string TransactionId { get; set; } = null!;
}

public class GetTransactionResponse : ISelrerixResponse
{
    public string PublicId { get; set; } = null!;
    
    public TransactionState State { get; set; }
    
    public TransactionChannel Channel { get; set; }
    
    public PaymentMethod PaymentMethod { get; set; }
    
    public SelrerixCurrency Currency { get; set; }
    
    public decimal PaymentAmount { get; set; }
    
    public decimal PaymentAmountUsd { get; set; }
    
    public decimal DebitAmount { get; set; }
    
    public decimal DebitAmountUsd { get; set; }
    
    public decimal CreditAmount { get; set; }
    
    public decimal CreditAmountUsd { get; set; }
    
    public decimal TransactionFee { get; set; }
    
    public decimal TransactionFeeUsd { get; set; }
    
    public bool TransactionFeeCoveredByPayer { get; set; }
    
    public DateTime CreatedOn { get; set; }
    
    public string CreatedBy { get; set; } = null!;
    
    /// <summary>
    /// Each step after creation has a nullable date and actor pair that stays null until set.
    /// CreatedOn and CreatedBy are non-nullable.
    /// </summary>
    public DateTime? StartedOn { get; set; }
    
    public string? StartedBy { get; set; }
    
    public DateTime? ChargedOn { get; set; }
    
    public string? ChargedBy { get; set; }
    
    public DateTime? PaidOn { get; set; }
    
    public string? PaidBy { get; set; }
    
    public DateTime? RefundedOn { get; set; }
    
    public string? RefundedBy { get; set; }
    
    /// <summary>
    /// RefundedAmount and its USD figure are plain decimals, so they default to zero rather than
    /// null.
    /// </summary>
    public decimal RefundedAmount { get; set; }
    
    public decimal RefundedAmountUsd { get; set; }
    
    public DateTime? CancelledOn { get; set; }
    
    public string? CancelledBy { get; set; }
    
    /// <summary>
    /// The source owner is nullable, while the destination owner is initialised with null! and is
    /// expected to be filled.
    /// </summary>
    public AccountOwnerDto? SrcAccountOwner { get; set; }
    
    public AccountOwnerDto DstAccountOwner { get; set; } = null!;
    
    public bool PaidToPlatform { get; set; }
    
    public IList<PaymentTransactionDto> Payments { get; set; } = null!;

    public decimal UnsettledAmount { get; set; }

    public class PaymentTransactionDto
    {
        /// <summary>
        /// An int id, the same type that RemovePaymentFromTransactionRequest takes as
        /// PaymentTransactionId.
        /// </summary>
        public int Id { get; set; }
        
        public decimal AmountInTransactionCurrency { get; set; }
        
        public decimal AmountInPaymentCurrency { get; set; }

        public decimal AmountUsd { get; set; }

        public decimal DstAmountInTransactionCurrency { get; set; }
        
        public decimal DstAmountInPaymentCurrency { get; set; }

        public decimal DstAmountUsd { get; set; }
        
        public decimal PlatformFeeInTransactionCurrency { get; set; }

        public decimal PlatformFeeInPaymentCurrency { get; set; }

        public decimal PlatformFeeUsd { get; set; }
        
        public DateTime CreatedOn { get; set; }
        
        public string CreatedBy { get; set; } = null!;
        
        public PaymentDto Payment { get; set; } = null!;
    }
}
