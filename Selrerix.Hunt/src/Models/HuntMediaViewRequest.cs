/*
 * Immutable parameters for opening a hunt's media, starting at the item at MediaIndex.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models;

public class HuntMediaViewRequest
{
    public HuntMediaViewRequest(HuntSearchResult hunt, int mediaIndex)
    {
        Hunt = hunt;
        MediaIndex = mediaIndex;
    }

    public HuntSearchResult Hunt { get; }

    public int MediaIndex { get; }
}
