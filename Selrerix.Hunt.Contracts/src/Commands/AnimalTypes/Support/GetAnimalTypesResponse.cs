/*
 * Paged support list whose nested AnimalTypeDto items extend AnimalTypeItemDto with a parent id, a
 * child count and synonyms.
 */
using Selrerix.Hunt.Dto.AnimalTypes;

namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class GetAnimalTypesResponse : PagedResponse<GetAnimalTypesResponse.AnimalTypeDto>, ISelrerixResponse
{
    public class AnimalTypeDto : AnimalTypeItemDto
    {
        public int? ParentId { get; set; }
        public int ChildrenCount { get; set; }
        public IList<string> Synonyms { get; set; }
    }
}
