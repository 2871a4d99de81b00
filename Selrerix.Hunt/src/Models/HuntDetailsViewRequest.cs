/*
 * Navigation parameters for a hunt's details page, carrying either a search result or full
 * details, plus the active search filter.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models;

public class HuntDetailsViewRequest
{
	public HuntDetailsViewRequest()
	{
	}

	public HuntDetailsViewRequest(HuntSearchResult huntSearchResult, HuntSearchFilter filter)
	{
		HuntSearchResult = huntSearchResult;
		Filter = filter;
	}
    /// <summary>
    /// Sets HuntDetails and leaves HuntSearchResult null; the constructor above does the opposite.
    /// </summary>
    public HuntDetailsViewRequest(HuntDetails huntDetails, HuntSearchFilter filter)
    {
        HuntDetails = huntDetails;
        Filter = filter;
    }
    public HuntSearchResult HuntSearchResult { get; set; }
    public HuntDetails HuntDetails { get; set; }

	public HuntSearchFilter Filter { get; set; }

    public bool ShowReviewsPanel { get; set; }
}
