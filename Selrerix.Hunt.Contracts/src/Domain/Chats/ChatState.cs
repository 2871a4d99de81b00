/*
 * Active is zero, so an unset chat state reads Active.
 */
namespace Selrerix.Hunt.Domain.Chats;

public enum ChatState
{
    Active = 0,
    Paused = 1,
    Completed = 2,
    Booked = 3
}
