/*
 * Four badge kinds, from unread messages to outstanding balances.
 */
namespace Selrerix.Hunt.Models;

public enum BadgeType
{
    UnreadMessages,
    BookingStateUpdate,
    ChatLeadReports,
    OutstandingBalances
}
