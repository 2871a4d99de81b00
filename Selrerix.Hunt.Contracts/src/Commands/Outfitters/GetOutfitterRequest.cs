/*
 * Obsolete outfitter lookup in which Extend sets both the outfitter id and the user location.
 * Currency is optional and is null when not given.
 */
using System;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Outfitters;

[Obsolete("05-07-2024 Use landing pages API instead")]
public class GetOutfitterRequest : ISelrerixRequest<GetOutfitterResponse>
{
	public int OutfitterId { get; private set; }
    public GeoInformation UserLocation { get; private set; } = null!;

    public Currency? Currency { get; set; }

    public void Extend(int id, GeoInformation geoInformation)
    {
        OutfitterId = id;
        UserLocation = geoInformation;
    }
}
