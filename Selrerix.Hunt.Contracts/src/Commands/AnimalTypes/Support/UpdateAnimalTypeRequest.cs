/*
 * Support request to update an animal type with the same editable fields as creation. AnimalTypeId
 * and UserName are not taken from input; only Extend sets them.
 */
using Selrerix.Hunt.Domain.AnimalTypes;

namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class UpdateAnimalTypeRequest : ISelrerixRequest<VoidResponse>
{
    public int AnimalTypeId { get; private set; }
    public string UserName { get; private set; }
    
    public string Name { get; set; }

    public AnimalCategory Category { get; set; }
    
    public GameClassification GameClassifications { get; set; }

    public int? ParentId { get; set; }

    public IList<string> Synonyms { get; set; }

    public void Extend(int animalTypeId, string userName)
    {
        AnimalTypeId = animalTypeId;
        UserName = userName;
    }
}
