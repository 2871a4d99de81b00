/*
 * Request to delete one accommodation, answered with VoidResponse. All three values are set in the
 * constructor and have private setters, and no member changes them afterwards.
 */
namespace Selrerix.Hunt.Commands.Accommodations.Outfitter;

public class DeleteAccommodationRequest : ISelrerixRequest<VoidResponse>
{
    public int AccommodationId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public DeleteAccommodationRequest(int accommodationId, string userName, string realUserName)
    {
        AccommodationId = accommodationId;
        UserName = userName;
        RealUserName = realUserName;
    }
}
