/*
 * Returns the promo videos as a list of VideoDto items.
 */
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Commands.Videos;

public class GetOutfittersPromoVideosResponse : ISelrerixResponse
{
    public List<VideoDto> Items { get; set; }
}
