/*
 * Price distribution: description, currency as a plain string, and a list of decimal prices.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Dto.LandingPages;

public class PriceDistributionDto
{
    public string Description { get; set; }
    
    public string Currency { get; set; }

    public IList<decimal> Prices { get; set; }
}
