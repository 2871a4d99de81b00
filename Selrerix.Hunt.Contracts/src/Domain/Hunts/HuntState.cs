/*
 * Draft is zero, so an unset hunt state reads Draft.
 */
namespace Selrerix.Hunt.Domain.Hunts;

public enum HuntState
{
    Draft = 0,
    Inactive = 1,
    Active = 2,
    SoldOut = 3
}
