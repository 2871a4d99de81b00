/*
 * Outfitter activation request with no input-settable fields; Extend supplies the outfitter id,
 * the acting user name and the user's location in one call.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Outfitters.Support;

public class ActivateOutfitterRequest : ISelrerixRequest<VoidResponse>
{
	public int OutfitterId { get; private set; }
	public string UserName { get; private set; } = null!;
	public GeoInformation UserLocation { get; private set; } = null!;

	public void Extend(
		int outfitterId,
		string userName,
		GeoInformation userLocation)
	{
		OutfitterId = outfitterId;
		UserName = userName;
		UserLocation = userLocation;
	}
}
