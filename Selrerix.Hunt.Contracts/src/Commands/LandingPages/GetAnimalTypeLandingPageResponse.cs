/*
 * Response that adds nothing to AnimalTypeAutoLandingDto beyond implementing ISelrerixResponse.
 */
using Selrerix.Hunt.Dto.LandingPages;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetAnimalTypeLandingPageResponse : AnimalTypeAutoLandingDto, ISelrerixResponse
{
}
