/*
 * Creates a sales market from a name, a currency and a list of country ids, for the user that
 * Extend names.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class CreateSalesMarketRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    
    public string Name { get; set; }
    public Currency Currency { get; set; }
    public List<int> CountryIds { get; set; }
    
    public void Extend(string userName)
    {
        UserName = userName;
    }
}
