/*
 * Request to delete one animal type whose id is fixed at construction.
 */
namespace Selrerix.Hunt.Commands.AnimalTypes.Support;

public class DeleteAnimalTypeRequest : ISelrerixRequest<VoidResponse>
{
    public int AnimalTypeId { get; private set; }

    public DeleteAnimalTypeRequest(int id)
    {
        AnimalTypeId = id;
    }
}
