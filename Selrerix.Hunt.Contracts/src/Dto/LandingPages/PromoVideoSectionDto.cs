/*
 * Promo video section: title, description and embed URL.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class PromoVideoSectionDto
{
    public string SectionTitle { get; set; }
    
    public string Description { get; set; }
    
    public string VideoEmbedUrl { get; set; }
}
