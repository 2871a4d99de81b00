/*
 * Holds an animal type's id, name and category.
 */
using Selrerix.Hunt.Domain.AnimalTypes;

namespace Selrerix.Hunt.Dto.AnimalTypes;

public class AnimalTypeItemDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public AnimalCategory Category { get; set; }
}
