/*
 * Holds the inputs shared by the catalog requests: paging, a search query of at most 200
 * characters, a currency, feature selection, and a user location set only through Extend.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Dto.Catalogs;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Catalogs;

public abstract class GetCatalogBaseRequest:IPagedRequest
{
	public GeoInformation? UserLocation { get; private set; }
	
	/// <summary>
	/// Page numbers start at 1 and the page size is capped at 10000; both are nullable, so a
	/// request may omit them.
	/// </summary>
	[Range(1, int.MaxValue)]
	public int? PageIndex { get; set; }

	[Range(1, 10000)]
	public int? PageSize { get; set; }
		
	[StringLength(200)]
	public string? Query { get; set; }

	public SelrerixCurrency Currency { get; set; }
	
	public CatalogueFeatureType? FeatureType { get; set; }

	public string? FeatureSlug { get; set; }
	
	public void Extend(GeoInformation? userLocations)
	{
		UserLocation = userLocations;
	}
}
