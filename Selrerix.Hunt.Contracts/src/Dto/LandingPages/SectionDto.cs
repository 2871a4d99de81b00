/*
 * Generic section: title, text, featured items of type TBannerDto, and an ItemsCount not tied to
 * the list length.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Dto.LandingPages;

public class SectionDto<TBannerDto>
{
    public string Title { get; set; }
    
    public string Description { get; set; }
    
    public List<TBannerDto> FeaturedBanners { get; set; }
    
    public int ItemsCount { get; set; }
}
