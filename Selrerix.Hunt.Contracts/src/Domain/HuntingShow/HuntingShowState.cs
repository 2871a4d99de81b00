/*
 * NotStarted is zero, the value an unset show state holds.
 */
namespace Selrerix.Hunt.Domain.HuntingShow;

public enum HuntingShowState
{
    NotStarted = 0,
    InProgress = 1,
    Completed = 2
}
