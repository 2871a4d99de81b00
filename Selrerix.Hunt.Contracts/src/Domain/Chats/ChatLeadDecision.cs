/*
 * Undefined is zero, the value an unset decision holds.
 */
namespace Selrerix.Hunt.Domain.Chats;

public enum ChatLeadDecision
{
    Undefined = 0,
    NotBooked = 1,
    Booked = 2,
    Pending = 3
}
