/*
 * Four finance categories, including outstanding balances and chat leads reports.
 */
namespace Selrerix.Hunt.Models;

public enum FinanceCategoryType
{
    OutstandingBalances,
    ChatLeadsReport,
    HuntPayment,
    Outfitter
}
