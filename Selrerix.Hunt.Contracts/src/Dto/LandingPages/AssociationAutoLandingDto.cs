/*
 * Landing page for an association, adding its website URL.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class AssociationAutoLandingDto : AutoLandingDto
{
    public string WebsiteUrl { get; set; }
}
