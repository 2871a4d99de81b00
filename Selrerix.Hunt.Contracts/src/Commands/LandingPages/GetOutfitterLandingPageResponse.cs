/*
 * Response that adds no members to OutfitterAutoLandingDto and only marks it as an
 * ISelrerixResponse.
 */
using Selrerix.Hunt.Dto.LandingPages;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetOutfitterLandingPageResponse : OutfitterAutoLandingDto, ISelrerixResponse
{
}
