/*
 * Adds a destination type and an optional Iso2Codes list to the base catalog inputs.
 */
using Selrerix.Hunt.Domain.Destinations;

namespace Selrerix.Hunt.Commands.Catalogs;

public sealed class GetDestinationsCatalogRequest : GetCatalogBaseRequest, ISelrerixRequest<GetDestinationsCatalogResponse>
{
	public DestinationType DestinationType { get; set; }

	public IList<string>? Iso2Codes { get; set; }
}
