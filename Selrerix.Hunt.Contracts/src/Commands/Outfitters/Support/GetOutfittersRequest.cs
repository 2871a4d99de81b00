/*
 * Paged outfitter search in which the page index, page size and query are all nullable. The
 * response is a PagedResponse of OutfitterDto, which adds nothing to OutfitterItemDto.
 */
using Selrerix.Hunt.Dto.Outfitters;

namespace Selrerix.Hunt.Commands.Outfitters.Support;

public class GetOutfittersRequest : ISelrerixRequest<GetOutfittersResponse>, IPagedRequest
{
	public int? PageIndex { get; set; }
	public int? PageSize { get; set; }
	public string? Query { get; set; }
}

public class GetOutfittersResponse : PagedResponse<GetOutfittersResponse.OutfitterDto>, ISelrerixResponse
{
public class OutfitterDto : OutfitterItemDto
    {
    }
}
