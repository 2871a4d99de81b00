/*
 * Parameterless request whose response is a list of video items.
 */
namespace Selrerix.Hunt.Commands.Videos;

public class GetOutfittersPromoVideosRequest : ISelrerixRequest<GetOutfittersPromoVideosResponse>
{
}
