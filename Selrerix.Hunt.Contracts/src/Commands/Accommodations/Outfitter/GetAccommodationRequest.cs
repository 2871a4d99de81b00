/*
 * Request for one accommodation's details. Its id and user name start as 0 and null until Extend
 * supplies them.
 */
namespace Selrerix.Hunt.Commands.Accommodations.Outfitter
{
    public class GetAccommodationRequest : ISelrerixRequest<GetAccommodationResponse>
    {
        public int AccommodationId { get; private set; }
        public string UserName { get; private set; }

        public void Extend(int accommodationId, string userName)
        {
            AccommodationId = accommodationId;
            UserName = userName;
        }
    }
}
