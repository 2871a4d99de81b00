/*
 * Paged list of facilities as ListItemDto entries; it adds no members of its own.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Accommodations;

public class GetFacilitiesResponse : PagedResponse<ListItemDto>, ISelrerixResponse
{
}
