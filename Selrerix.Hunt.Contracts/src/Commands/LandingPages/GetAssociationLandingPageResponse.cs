/*
 * Response identical to AssociationAutoLandingDto, only marked as an ISelrerixResponse.
 */
using Selrerix.Hunt.Dto.LandingPages;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetAssociationLandingPageResponse : AssociationAutoLandingDto, ISelrerixResponse
{
}
