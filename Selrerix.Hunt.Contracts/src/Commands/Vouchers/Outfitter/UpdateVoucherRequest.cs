/*
 * Carries new settings for one voucher; the voucher id and user name have private setters and are
 * set together by Extend.
 */
namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class UpdateVoucherRequest : ISelrerixRequest<VoidResponse>
{
    public int VoucherId { get; private set; }
    public string UserName { get; private set; }

    public int? TargetHuntId { get; set; }
    public SelrerixCurrency Currency { get; set; }
    public int? PercentageDiscount { get; set; }
    public decimal? AbsoluteDiscount { get; set; }
    public decimal? MinHuntPrice { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public int? MaxNumberOfUsages { get; set; }
    /// <summary>
    /// Non-nullable, so a request that never sets it carries false.
    /// </summary>
    public bool IsActive { get; set; }

    public void Extend(int voucherId, string userName)
    {
        VoucherId = voucherId;
        UserName = userName;
    }
}
