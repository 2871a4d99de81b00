/*
 * Extends a paged banner list with an optional feature title and an optional feature menu.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Catalogs;

namespace Selrerix.Hunt.Commands.Catalogs;

public abstract class GetCatalogBaseResponse:PagedResponse<BannerDto>
{
	public string? FeatureTitle { get;set; }
	
	public List<CatalogMenuItemDto>? FeatureMenu { get;set; }
}
