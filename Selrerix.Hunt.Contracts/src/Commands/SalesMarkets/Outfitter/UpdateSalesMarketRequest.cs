/*
 * Updates a sales market using the same name, currency and country id fields as the create
 * request. The market id and user name come only through Extend.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class UpdateSalesMarketRequest : ISelrerixRequest<VoidResponse>
{
    public int SalesMarketId { get; private set; }
    public string UserName { get; private set; }
    
    public string Name { get; set; }
    public Currency Currency { get; set; }
    public List<int> CountryIds { get; set; }
    
    public void Extend(int salesMarketId, string userName)
    {
        SalesMarketId = salesMarketId;
        UserName = userName;
    }
}
