/*
 * Paged list of AssociationItemDto entries that adds no members.
 */
using Selrerix.Hunt.Dto.Associations;

namespace Selrerix.Hunt.Commands.Associations
{
    public class GetAssociationsResponse : PagedResponse<AssociationItemDto>, ISelrerixResponse
    {
    }
}
