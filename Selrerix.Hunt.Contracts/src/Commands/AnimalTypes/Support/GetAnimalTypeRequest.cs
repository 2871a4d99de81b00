/*
 * Request for one animal type. AnimalTypeId stays 0 until Extend sets it.
 */
namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class GetAnimalTypeRequest : ISelrerixRequest<GetAnimalTypeResponse>
{
    public int AnimalTypeId { get; private set; }

    public void Extend(int animalTypeId)
    {
        AnimalTypeId = animalTypeId;
    }
}
