/*
 * Names three badge groups: chats, bookings and profile.
 */
namespace Selrerix.Hunt.Models;

public enum BadgeGroupType
{
    Chats,
    Bookings,
    Profile
}
