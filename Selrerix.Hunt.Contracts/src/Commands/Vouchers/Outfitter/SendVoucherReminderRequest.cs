/*
 * Carries reminders to send, each pairing a voucher id with a hunter email, plus the acting user's
 * name, which only Extend can set.
 */
namespace Selrerix.Hunt.Commands.Vouchers.Outfitter;

public class SendVoucherReminderRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public IList<VoucherReminderDto> Reminders { get; set; }

    public class VoucherReminderDto
    {
        public int VoucherId { get; set; }
        public string HunterEmail { get; set; }
    }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
