/*
 * Blog teaser section: section title and text plus one post's title, URL, image and optional date.
 */
using System;

namespace Selrerix.Hunt.Dto.LandingPages;

public class BlogSectionDto
{
    public string SectionTitle { get; set; }
    
    public string Description { get; set; }

    public string PostTitle { get; set; }

    public string PostUrl { get; set; }

    public string PostImageUrl { get; set; }
    
    public DateTime? PostDate { get; set; }
}
