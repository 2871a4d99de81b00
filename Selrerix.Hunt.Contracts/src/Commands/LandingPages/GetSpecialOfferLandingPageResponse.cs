/*
 * AutoLandingDto reused as a response with no extra members.
 */
using Selrerix.Hunt.Dto.LandingPages;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetSpecialOfferLandingPageResponse : AutoLandingDto, ISelrerixResponse
{
}
