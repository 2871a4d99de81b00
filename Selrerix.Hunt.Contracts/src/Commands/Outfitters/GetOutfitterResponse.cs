/*
 * Outfitter profile response with aggregate figures (rating and review, hunt and animal counts),
 * an optional minimum price and nearest-hunt distance, and a list of territories. Each territory
 * nests its own animal names and accommodations, and each accommodation holds a list of image
 * strings.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Commands.Outfitters;

public class GetOutfitterResponse : ISelrerixResponse
{
	public string CompanyName { get; set; } = null!;
	public string? WhyHuntWithUsText { get; set; }
	public string ContactName { get; set; } = null!;
	public string? StaffMemberDetails { get; set; }
	public string? StaffMemberPhotoUrl { get; set; }
    public string CountryName { get; set; } = null!;
    public double Rating { get; set; }
    public int ReviewsCount { get; set; }
    public int HuntsCount { get; set; }
    public int AnimalsCount { get; set; }
    /// <summary>
    /// Both of these are nullable DTOs and may be absent, while the counts above are plain ints
    /// that default to 0.
    /// </summary>
    public CurrencyAmountDto? MinHuntPrice { get; set; }
    public DistanceDto? DistanceToNearestHuntInKm { get; set; }
    public IList<TerritoryDto> Territories { get; set; } = null!;

    /// <summary>
    /// Per-territory entry; Animals holds plain names and Accommodations nests its own image lists.
    /// </summary>
    public class TerritoryDto
    {
        public int Id { get; set; }
        public string Name { get; set; } = null!;
        public string? TerritorySize { get; set; }
        [SingleFlagValue]
        public FenceType FenceType { get; set; }
        public GeolocationDto? Geolocation { get; set; }
        public ForeignLanguages LanguagesSpokenByStaff { get; set; }
        public IList<string> Animals { get; set; } = null!;
        public IList<AccommodationDto> Accommodations { get; set; } = null!;
        public int HuntsCount { get; set; }
        public string? ImageUrl { get; set; }

        /// <summary>
        /// Accommodation with a name, a description and image strings, all declared non-null.
        /// </summary>
        public class AccommodationDto
        {
            public string Name { get; set; } = null!;
            public string Description { get; set; } = null!;
            public IList<string> Images { get; set; } = null!;
        }
    }
}
