/*
 * Reminder request for one voucher, First or Last. VoucherId is fixed by the constructor, but Type
 * keeps a public setter and can be changed afterwards.
 */
using System;

namespace Selrerix.Hunt.Commands.Jobs
{
    public class SendVoucherExpirationReminderRequest : ISelrerixRequest<VoidResponse>
    {
        public enum ReminderType { First, Last }

        public SendVoucherExpirationReminderRequest(int voucherId, ReminderType type)
        {
            VoucherId = voucherId;
            Type = type;
        }

        public int VoucherId { get; }

        public ReminderType Type { get; set; }
    }
}
