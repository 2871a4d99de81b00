/*
 * Describes vouchers to create: code, type, optional hunter emails and notify flag, target hunt,
 * currency, percentage or absolute discount, minimum hunt price, expiry date and usage cap.
 */
using Selrerix.Hunt.Domain.Vouchers;

namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class CreateVoucherRequest : ISelrerixRequest<CreateVoucherResponse>
{
    public string UserName { get; private set; }
    public string Code { get; set; }
    public VoucherType VoucherType { get; set; }
    public IList<string>? HunterEmails { get; set; }
    public bool? NotifyHunters { get; set; }
    public int? TargetHuntId { get; set; }
    public SelrerixCurrency Currency { get; set; }
    public int? PercentageDiscount { get; set; }
    public decimal? AbsoluteDiscount { get; set; }
    public decimal? MinHuntPrice { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public int? MaxNumberOfUsages { get; set; }

    /// <summary>
    /// Sets UserName, whose setter is private, separately from the other properties.
    /// </summary>
    public void Extend(string userName)
    {
        UserName = userName;
    }
}
