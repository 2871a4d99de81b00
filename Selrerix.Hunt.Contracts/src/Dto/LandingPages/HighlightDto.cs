/*
 * Landing page highlight card: title, description and image URL.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class HighlightDto
{
    public string Title { get; set; }
    
    public string Description { get; set; }
    
    public string ImageUrl { get; set; }
}
