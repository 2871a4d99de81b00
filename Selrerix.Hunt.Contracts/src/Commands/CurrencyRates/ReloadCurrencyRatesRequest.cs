/*
 * Parameterless command to reload currency rates, answered with VoidResponse.
 */
namespace Selrerix.Hunt.Commands.CurrencyRates
{
    public class ReloadCurrencyRatesRequest : ISelrerixRequest<VoidResponse>
    {
    }
}
