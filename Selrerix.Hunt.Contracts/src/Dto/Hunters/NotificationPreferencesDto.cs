/*
 * One subscription type, marked SingleFlagValue, with a flag for email delivery.
 */
using Selrerix.Hunt.Domain.Marketing;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Hunters
{
    public class NotificationPreferencesDto
    {
        [SingleFlagValue]
        public SubscriptionType Type { get; set; }

        public bool Emails { get; set; }
    }
}
