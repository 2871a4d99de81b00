/*
 * Returns the Id given to the newly created hunt.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class CreateHuntResponse : ISelrerixResponse
    {
        public int Id { get; set; }
    }
}
