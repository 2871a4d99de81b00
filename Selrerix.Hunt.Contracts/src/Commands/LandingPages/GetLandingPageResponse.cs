/*
 * Landing page payload that combines display text, keyword and backlink lists and a
 * SearchFilterDto. No property has an initializer, so the strings, lists and filter are null
 * unless the producer sets them.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.LandingPages;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.LandingPages;

public class GetLandingPageResponse : ISelrerixResponse
{
    public string Heading { get; set; }
    public string Description { get; set; }
    public string ImageUrl { get; set; }
    public IList<string> Keywords { get; set; }
    public IList<BacklinkDto> Backlinks { get; set; }
    public string Text { get; set; }
    public SearchFilterDto Filter { get; set; }

    /// <summary>
    /// Nested entry for one backlink: a LandingType with its display title, slug, text and image
    /// URL.
    /// </summary>
    public class BacklinkDto
    {
        public string Title { get; set; }
        public LandingType Type { get; set; }
        public string TypeTitle { get; set; }
        public string Slug { get; set; }
        public string Text { get; set; }
        public string ImageUrl { get; set; }
    }
}
