using Selrerix.Hunt.Dto.Hunters;

namespace Selrerix.Hunt.Commands.Hunters.Support;

/// <summary>
/// One page of the hunters that match the query.
/// </summary>
public class GetHuntersResponse : PagedResponse<HunterItemDto>, ISelrerixResponse
{
}
