/*
 * Carries the Id assigned to the newly created animal.
 */
namespace Selrerix.Hunt.Commands.Animals.Outfitter
{
    public class CreateAnimalResponse : ISelrerixResponse
    {
        public int Id { get; set; }
    }
}
