/*
 * Replaces the search filter of one subscription. The id, user name and a nullable location come
 * only through Extend, and stay zero or null until it runs.
 */
using Selrerix.Hunt.Dto.SearchFilters;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter;

public class UpdateSubscriptionRequest : ISelrerixRequest<VoidResponse>
{
    public int SubscriptionId { get; private set; }
    public string UserName { get; private set; }
    public GeoInformation? UserLocation { get; private set; }


    public SearchFilterDto SearchFilter { get; set; }

    /// <summary>
    /// The id parameter fills SubscriptionId; a null location is accepted.
    /// </summary>
    public void Extend(int id, string userName, GeoInformation? userLocation)
    {
        SubscriptionId = id;
        UserName = userName;
        UserLocation = userLocation;
    }
}
