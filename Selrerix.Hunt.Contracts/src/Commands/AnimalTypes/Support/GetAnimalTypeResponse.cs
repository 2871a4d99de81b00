/*
 * One animal type as the support side sees it: name, category, classifications, synonyms, and a
 * nullable parent id returned together with the parent's name.
 */
using Selrerix.Hunt.Domain.AnimalTypes;

namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class GetAnimalTypeResponse : ISelrerixResponse
{
    public int Id { get; set; }
    public string Name { get; set; }
    
    public AnimalCategory Category { get; set; }
    public GameClassification GameClassifications { get; set; }
    public int? ParentId { get; set; }
    
    public string ParentName { get; set; }
    
    public IList<string> Synonyms { get; set; }
}
