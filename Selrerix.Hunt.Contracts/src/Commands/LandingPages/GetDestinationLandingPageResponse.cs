/*
 * Extends AutoLandingDto with a nullable BYHookDestinationId, which is null when not set.
 */
using Selrerix.Hunt.Dto.LandingPages;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetDestinationLandingPageResponse : AutoLandingDto, ISelrerixResponse
{
    public int? BYHookDestinationId { get; set; }
}
