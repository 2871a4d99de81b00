/*
 * Parameterless command to update currency rates, answered with VoidResponse.
 */
namespace Selrerix.Hunt.Commands.CurrencyRates
{
    public class UpdateCurrencyRatesRequest : ISelrerixRequest<VoidResponse>
    {
    }
}
