/*
 * Lists sales markets for the user that Extend names, with an optional text query and a nullable
 * WithGlobal flag.
 */
namespace Selrerix.Hunt.Commands.SalesMarkets.Outfitter;

public class GetSalesMarketsRequest : ISelrerixRequest<GetSalesMarketsResponse>
{
    public string UserName { get; private set; }
    public bool? WithGlobal { get; set; }
    public string Query { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}
