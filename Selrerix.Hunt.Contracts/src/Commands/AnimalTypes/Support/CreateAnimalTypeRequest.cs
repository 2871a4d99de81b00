/*
 * Support request creating an animal type with a category, classifications, an optional parent and
 * synonyms, answered with VoidResponse.
 */
using Selrerix.Hunt.Domain.AnimalTypes;

namespace Selrerix.Hunt.Commands.AnimalTypes.Support
{
    public class CreateAnimalTypeRequest : ISelrerixRequest<VoidResponse>
    {
        public string Name { get; set; }

        public AnimalCategory Category { get; set; }

        public GameClassification GameClassifications { get; set; }

        public int? ParentId { get; set; }

        public IList<string> Synonyms { get; set; }
    }
}
