/*
 * Request for one animal's details. AnimalId and UserName stay 0 and null until Extend runs.
 */
namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class GetAnimalRequest : ISelrerixRequest<GetAnimalResponse>
    {
        public int AnimalId { get; private set; }
        public string UserName { get; private set; }

        public void Extend(int animalId, string userName)
        {
            AnimalId = animalId;
            UserName = userName;
        }
    }
}
