/*
 * OldOnly is zero, so an unset mode reads OldOnly.
 */
namespace Selrerix.Hunt.Domain;

public enum NewUIMode
{
    OldOnly = 0,
    Both = 1,
    NewOnly = 2
}
