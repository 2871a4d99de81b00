/*
 * Carries the Id of the hunt made by the copy.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class CopyHuntResponse : ISelrerixResponse
    {
        public int Id { get; set; }
    }
}
