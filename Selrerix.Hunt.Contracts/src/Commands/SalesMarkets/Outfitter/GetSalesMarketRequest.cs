/*
 * Fetches one sales market by id for a user name; both arrive only through Extend and are zero and
 * null before it runs.
 */
namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class GetSalesMarketRequest : ISelrerixRequest<GetSalesMarketResponse>
{
    public int SalesMarketId { get; private set; }
    public string UserName { get; private set; }
    
    public void Extend(int salesMarketId, string userName)
    {
        SalesMarketId = salesMarketId;
        UserName = userName;
    }
}
