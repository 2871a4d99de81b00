/*
 * Deletes one sales market. Unlike the Extend-based requests, the id and user name are set once by
 * the constructor.
 */
namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class DeleteSalesMarketRequest : ISelrerixRequest<VoidResponse>
{
    public int SalesMarketId { get; private set; }
    public string UserName { get; private set; }
    
    public DeleteSalesMarketRequest(int salesMarketId, string userName)
    {
        SalesMarketId = salesMarketId;
        UserName = userName;
    }
}
