/*
 * Pairs a decimal amount with the Currency it is expressed in.
 */
namespace Selrerix.Hunt.Dto
{
    public class CurrencyAmountDto
    {
        public Currency Currency { get; set; }
        public decimal Amount { get; set; }
    }
}
