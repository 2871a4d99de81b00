/*
 * A paged result of ListItemDto entries, taking its whole shape from PagedResponse.
 */
namespace Selrerix.Hunt.Commands.Territories
{
  public class GetEntertainmentsResponse : PagedResponse<Dto.ListItemDto>, ISelrerixResponse
  {
  }
}
