/*
 * Map section title, text, and a zoom-to-user flag defaulting to false.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class MapSectionDto
{
    public string Title { get; set; }
    
    public string Description { get; set; }
    
    public bool ZoomToUserLocation { get; set; }
}
