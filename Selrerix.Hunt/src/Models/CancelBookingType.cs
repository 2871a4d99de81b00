/*
 * Cancel or decline actions: two named for hunters, three for outfitters.
 */
namespace Selrerix.Hunt.Models;

public enum CancelBookingType
{
    HunterCancel,
    HunterDeclineMove,
    OutfitterCancel,
    OutfitterDecline,
    OutfitterDeclineMove
}
