/*
 * One hunt as returned by search: identity, state, territory, sales market, methods, date and
 * duration ranges, feature flags, media, animals, rating, lowest price and highlights.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Dto.Hunts
{
    public class HuntSearchResultDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public HuntState State { get; set; }

        public TerritoryDto Territory { get; set; }

        public SalesMarketItemDto SalesMarket { get; set; }

        /// <summary>
        /// Hunting methods and animals arrive here as plain string lists, not as the HuntingMethods
        /// enum used by the booking DTOs.
        /// </summary>
        public List<string> HuntingMethods { get; set; }

        public RangeDto<DateTime> PeriodRange { get; set; }

        public RangeDto<int> DurationInDaysRange { get; set; }

        public DateTime? MaxActiveDate { get; set; }

        /// <summary>
        /// These boolean flags all default to false, so a producer that skips one reports false.
        /// </summary>
        public bool IsPackage { get; set; }

        public bool RecentlyBooked { get; set; }

        public bool InstantlyBookable { get; set; }

        public bool IsMeatHunt { get; set; }

        public bool IsPremium { get; set; }

        public bool IsCancellationHunt { get; set; }

        public bool IsSeasonSpecial { get; set; }

        public bool OnlinePaymentsEnabled { get; set; }

        public bool DisabledFriendly { get; set; }

        public bool OtcTagAvailable { get; set; }

        public bool HasHuntPriceDiscount { get; set; }

        public bool HasDailyRateDiscount { get; set; }

        public bool HasAnimalPriceDiscount { get; set; }

        public List<ImageV2Dto> Images { get; set; }

        public List<VideoDto> Videos { get; set; }

        public List<string> HuntAnimals { get; set; }

        /// <summary>
        /// AverageHuntersRating is a double with no range check in this class.
        /// </summary>
        public double AverageHuntersRating { get; set; }

        public int HunterReviewsCount { get; set; }

        public HuntMinPriceDto Price { get; set; }

        public List<HighlightDto> Highlights { get; set; }
        
        /// <summary>
        /// This nested HighlightDto (Name, Slug) is a different type from LandingPages.HighlightDto
        /// (Title, Description, ImageUrl); inside this class the simple name binds to the nested
        /// one.
        /// </summary>
        public class HighlightDto
        {
            public string Name { get; set; }

            public string Slug { get; set; }
        }
    }
}
