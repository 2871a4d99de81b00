/*
 * Why-book section with a title and exactly four fixed reason slots, each a title, description and
 * image URL; a fifth reason needs new properties.
 */
namespace Selrerix.Hunt.Dto.LandingPages;

public class WhyBookSectionDto
{
    public string SectionTitle { get; set; }

    public string Reason1Title { get; set; }

    public string Reason1Description { get; set; }

    public string Reason1ImageUrl { get; set; }

    public string Reason2Title { get; set; }

    public string Reason2Description { get; set; }

    public string Reason2ImageUrl { get; set; }

    public string Reason3Title { get; set; }

    public string Reason3Description { get; set; }

    public string Reason3ImageUrl { get; set; }

    public string Reason4Title { get; set; }

    public string Reason4Description { get; set; }

    public string Reason4ImageUrl { get; set; }
}
