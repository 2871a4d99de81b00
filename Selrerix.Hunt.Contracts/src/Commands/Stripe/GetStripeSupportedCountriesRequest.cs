/*
 * Request with no fields, asking for the list of Stripe-supported countries.
 */
namespace Selrerix.Hunt.Commands.Stripe;

public class GetStripeSupportedCountriesRequest : ISelrerixRequest<GetStripeSupportedCountriesResponse>
{
}
