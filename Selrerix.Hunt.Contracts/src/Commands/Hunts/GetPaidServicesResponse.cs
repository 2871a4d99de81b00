/*
 * Paged list items; it adds no fields to the shared paged response.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetPaidServicesResponse : PagedResponse<ListItemDto>, ISelrerixResponse
    {
    }
}
