/*
 * Rating data from OutfitterRatingDto extended with company name, slug, country and an optional
 * photo URL.
 */
using Selrerix.Hunt.Dto.Outfitters;

namespace Selrerix.Hunt.Commands.Outfitters;

public class GetOutfitterRatingResponse : OutfitterRatingDto, ISelrerixResponse
{
	public string CompanyName { get; set; } = null!;
    public string? PhotoUrl { get; set; }
    public string Country { get; set; } = null!;
    public string Slug { get; set; } = null!;
}
