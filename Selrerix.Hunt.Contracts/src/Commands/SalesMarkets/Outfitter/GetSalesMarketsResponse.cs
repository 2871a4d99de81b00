/*
 * Returns sales markets as an unpaged list; each item extends the shared market item with its
 * countries as destination items.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Destinations;
using Selrerix.Hunt.Dto.SalesMarkets;

namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class GetSalesMarketsResponse : ISelrerixResponse
{
    public IList<SalesMarketDto> Items { get; set; }
    
    public class SalesMarketDto : SalesMarketItemDto
    {
        public List<DestinationItemDto> Countries { get; set; }
    }
}
