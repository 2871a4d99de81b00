/*
 * Carries the Id assigned to a newly created accommodation.
 */
namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class CreateAccommodationResponse : ISelrerixResponse
    {
        public int Id { get; set; }
    }
}
