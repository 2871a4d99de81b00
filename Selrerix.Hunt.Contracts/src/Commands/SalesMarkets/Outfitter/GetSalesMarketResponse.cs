/*
 * Returns one sales market with its currency and its countries expanded to destination items
 * instead of bare ids.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class GetSalesMarketResponse : ISelrerixResponse
{
    public int Id { get; set; }
    public string Name { get; set; }
    public Currency Currency { get; set; }
    public List<DestinationItemDto> Countries { get; set; }
}
