/*
 * Shared landing page model that the animal type, association and outfitter landings extend. It
 * gathers page metadata, texts, statistics and optional sections for offers, countries, regions,
 * methods, classifications, animals, hunts, blog, map, video and search filter.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain.LandingPages;
using Selrerix.Hunt.Dto.Catalogs;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Dto.LandingPages;

public class AutoLandingDto
{
    public LandingType LandingType { get; set; }

    public int? Id { get; set; }
    
    public string Name { get; set; }

    public string Slug { get; set; }

    public string PageTitle { get; set; }

    public string PageDescription { get; set; }

    public string Heading { get; set; }

    public string Description { get; set; }

    public string Details { get; set; }

    public string ImageUrl { get; set; }
    
    public string AboutTitle { get; set; }
    
    public string CountryRegionsTitle { get; set; }
    
    public StatisticsDto Statistics { get; set; }

    public PartnerSpeechDto PartnerSpeech { get; set; }
    
    public IList<BannerDto> SpecialOffers { get; set; }
    
    /// <summary>
    /// Banner sections use SectionDto&lt;BannerDto&gt; while Hunts uses
    /// SectionDto&lt;HuntSearchResultDto&gt;; SpecialOffers and Recommended are bare lists with no
    /// title or item count.
    /// </summary>
    public SectionDto<BannerDto> Countries { get; set; }
    
    public SectionDto<BannerDto> CountryRegions { get; set; }
    
    public SectionDto<BannerDto> HuntingMethods { get; set; }
    
    public SectionDto<BannerDto> GameClassifications { get; set; }
    
    public SectionDto<BannerDto> Animals { get; set; }

    public IList<BannerDto> Recommended { get; set; }

    public SectionDto<HuntSearchResultDto> Hunts { get; set; }

    /// <summary>
    /// Each section object starts null, so a landing can leave any section out and readers must
    /// check.
    /// </summary>
    public SubscriptionDto Subscription { get; set; }

    public PriceDistributionDto PriceDistribution { get; set; }
    
    public HuntingPeriodDto HuntingPeriod { get; set; }

    public BlogSectionDto Blog { get; set; }

    public MapSectionDto Map { get; set; }
    
    public PromoVideoSectionDto PromoVideo { get; set; }

    public WhyBookSectionDto WhyBook { get; set; }

    public SearchFilterDto SearchFilter { get; set; }

    /// <summary>
    /// Collection ids kept as plain strings.
    /// </summary>
    public IList<string> ShopifyCollectionIds { get; set; }
}
