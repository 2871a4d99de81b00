/*
 * Adds no members to UserDto; it exists as a separate type name.
 */
namespace Selrerix.Hunt.Dto.Bookings;

public class PreBookingOutfitterDto : UserDto
{
}
