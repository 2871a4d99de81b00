/*
 * Delete request for one animal. The constructor fixes the animal id and both user names, and no
 * member changes them afterwards.
 */
namespace Selrerix.Hunt.Commands.Animals.Outfitter;

public class DeleteAnimalRequest : ISelrerixRequest<VoidResponse>
{
    public int AnimalId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public DeleteAnimalRequest(int animalId, string userName, string realUserName)
    {
        AnimalId = animalId;
        UserName = userName;
        RealUserName = realUserName;
    }
}
