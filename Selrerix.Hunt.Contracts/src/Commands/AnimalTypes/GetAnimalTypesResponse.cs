/*
 * Paged list of AnimalTypeItemDto entries that adds no members.
 */
using Selrerix.Hunt.Dto.AnimalTypes;

namespace Selrerix.Hunt.Commands.AnimalTypes
{
    public class GetAnimalTypesResponse : PagedResponse<AnimalTypeItemDto>, ISelrerixResponse
    {
    }
}
