/*
 * Lists countries with ISO codes for the country and its currency. Each also carries a payout fee
 * split into a percent part and a fixed part, both decimals.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Stripe;

public class GetStripeSupportedCountriesResponse : ISelrerixResponse
{
    public IList<StripeCountry> Items { get; set; }

    public class StripeCountry
    {
        public string Name { get; set; }
        public string CountryIsoCode { get; set; }
        public string CurrencyIsoCode { get; set; }
        public decimal PayoutPercentFee { get; set; }
        public decimal PayoutFixedFee { get; set; }
    }
}
