/*
 * Eight debt states with implicit values 0 to 7; Debt is the default.
 */
namespace Selrerix.Hunt.Models
{
    public enum DebtType
    {
        Debt,
        SelrerixDebt,
        ToBePaid,
        Critical,
        Undefined,
        Partial,
        Full,
        NotNeeded
    }
}
