/*
 * Describes an animal by its type, an optional parent type and an optional trophy classification.
 */
using Selrerix.Hunt.Domain.Animals;
using Selrerix.Hunt.Dto.AnimalTypes;

namespace Selrerix.Hunt.Dto.Animals;

public class AnimalItemDto
{
    public int Id { get; set; }
    public AnimalTypeItemDto AnimalType { get; set; }
    public AnimalTypeItemDto? AnimalTypeParent { get; set; }
    public TrophyClassification? TrophyClassification { get; set; }
}
