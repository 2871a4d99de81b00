/*
 * Full detail of a single hunt: the hunt's own scalar, range and list fields, plus territory,
 * outfitter, accommodation and animal types nested inside the response. The nested TerritoryDto
 * and AccommodationDto inherit shared list-level DTOs and add detail fields. HuntAnimalDto and the
 * outfitter type have no base class. Price information appears in several forms: the Price object,
 * the PriceInHuntCurrency decimal, the base rates and fees, and the per-animal fee fields.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Animals;
using Selrerix.Hunt.Dto.AnimalTypes;
using Selrerix.Hunt.Dto.Associations;
using Selrerix.Hunt.Dto.Destinations;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntResponse : ISelrerixResponse
    {
        /// <summary>
        /// Inherits the shared territory DTO of the same name. Inside GetHuntResponse the simple
        /// name TerritoryDto resolves to this nested type, so Territory carries the extra
        /// outfitter, travel and terrain fields. Code outside must qualify the name to tell the two
        /// types apart.
        /// </summary>
        public class TerritoryDto : Selrerix.Hunt.Dto.Territories.TerritoryDto
        {
            /// <summary>
            /// Nested outfitter summary. From outside it is referenced as
            /// GetHuntResponse.TerritoryDto.OutfitterDto.
            /// </summary>
            public class OutfitterDto
            {
                /// <summary>
                /// Deposit and final payments each pair a nullable PaymentMethods enum with a
                /// free-text companion string. OnlinePaymentsEnabled is nullable too, so it can be
                /// true, false or null.
                /// </summary>
                public class FinancialDetailsDto
                {
                    public Domain.Outfitter.PaymentMethods? DepositPaymentMethods { get; set; }
                    public string OtherDepositPaymentMethods { get; set; }
                    public Domain.Outfitter.PaymentMethods? FinalPaymentMethods { get; set; }
                    public string OtherFinalPaymentMethods { get; set; }
                    public bool? OnlinePaymentsEnabled { get;  set; }
                }

                public int Id { get; set; }
                public DestinationItemDto Country { get; set; }
                public string ContactName { get; set; }
                public int? FoundationYear { get; set; }
                public int TerritoriesCount { get; set; }
                public string WhyHuntWithUsText { get; set; }
                public string StaffMemberDetails { get; set; }
                public ImageV2Dto Photo { get; set; }
                public List<AssociationItemDto> OutfitterAssociations { get; set; }
                public FinancialDetailsDto FinancialDetails { get; set; }
                /// <summary>
                /// The response and rating statistics are doubles, so they can hold fractional
                /// averages. AverageHuntersRating sits beside HunterReviewsCount.
                /// </summary>
                public double AvgResponseRate { get; set; }
                public double AvgResponseTimeInDays { get; set; }
                public double AverageHuntersRating { get; set; }
                public int HunterReviewsCount { get; set; }
            }

            public OutfitterDto Outfitter { get; set; }
            public string NavigationGuidelines { get; set; }
            public int? YearOperatingSince { get; set; }
            public string TerritorySize { get; set; }
            public string NearestAirport { get; set; }
            public bool HasTransferFromAirport { get; set; }
            public string DistanceFromAirport { get; set; }
            public bool HasTransferFromRailway { get; set; }
            public string DistanceFromRailway { get; set; }
            public bool HasGunRental { get; set; }
            public List<LinkedListItemDto> Entertainments { get; set; }
            public List<ImageV2Dto> Images { get; set; }
            /// <summary>
            /// The attribute comes from Selrerix.Serialization and applies only to this property.
            /// The FenceType of the territory search response has no such attribute.
            /// </summary>
            [SingleFlagValue]
            public FenceType FenceType { get; set; }
            public string FencedArea { get; set; }
            public StructureByElevationDto StructureByElevation { get; set; }
            public StructureByLandscapeDto StructureByLandscape { get; set; }
            public string AdditionalTerritoryDetails { get; set; }
            /// <summary>
            /// Not nullable, unlike several enum fields in this response.
            /// </summary>
            public ForeignLanguages LanguagesSpokenByStaff { get; set; }
            public bool IsVaccinationRequired { get; set; }
            public string VaccinationDetails { get; set; }
            public string CountrySlug { get; set; }
        }

        /// <summary>
        /// Extends the shared accommodation list item with detail fields. Capacity and HotelRating
        /// are nullable, so a missing value is null rather than zero.
        /// </summary>
        public class AccommodationDto : AccommodationItemDto
        {
            public string Description { get; set; }
            public Domain.Accommodations.AccommodationType Type { get; set; }
            public int? Capacity { get; set; }
            public bool OneGroupAtATime { get; set; }
            public bool IsOnTerritory { get; set; }
            public string DistanceFromTerritory { get; set; }
            public Domain.Accommodations.StarsRating? HotelRating { get; set; }
            public List<LinkedListItemDto> Facilities { get; set; }
            public List<ImageV2Dto> Images { get; set; }
        }

        /// <summary>
        /// Standalone animal entry. It is a different type from the HuntAnimalDto that
        /// GetHuntAnimalsResponse uses, although the two share a simple name.
        /// </summary>
        public class HuntAnimalDto
        {
            public int Id { get; set; }
            public string DisplayName { get; set; }
            public AnimalTypeItemDto AnimalTypeParent { get; set; }
            public AnimalTypeItemDto AnimalType { get; set; }
            /// <summary>
            /// The same attribute as on FenceType, here on a nullable enum.
            /// </summary>
            [SingleFlagValue]
            public Domain.AnimalTypes.GameClassification? GameClassification { get; set; }
            public AnimalPriceDto AnimalPrice { get; set; }
            public HuntAnimalPriority Priority { get; set; }
            /// <summary>
            /// Quota uses nullable bounds, so either end of the range may be open, unlike the
            /// non-nullable ranges on the hunt itself.
            /// </summary>
            public RangeDto<int?> Quota { get; set; }
            public bool HasFlexibleQuota { get; set; }
            public decimal? LicenseFee { get; set; }
            /// <summary>
            /// Both the undiscounted and the discounted shooting fee are sent. A discount may be
            /// given as PercentDiscount or AbsoluteDiscount, and either can be null.
            /// </summary>
            public decimal ShootingFee { get; set; }
            public decimal ShootingFeeWithDiscount { get; set; }
            public int? PercentDiscount { get;  set; }
            public decimal? AbsoluteDiscount { get; set; }
            public string EnhancedHuntingOption { get; set; }
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public HuntState State { get; set; }
        public TerritoryDto Territory { get; set; }
        public SalesMarketItemDto SalesMarket { get; set; }
        public HuntingMethods HuntingMethods { get; set; }
        public HuntDifficulty HuntDifficulty { get; set; }
        public GuidanceType GuidanceType { get; set; }
        /// <summary>
        /// The date, duration and head-count limits are RangeDto values with non-nullable bounds.
        /// </summary>
        public RangeDto<DateTime> PeriodRange { get; set; }
        public RangeDto<DateTime> BestPeriodRange { get; set; }
        public RangeDto<int> DurationInDaysRange { get; set; }
        public RangeDto<int> NumberOfHuntersRange { get; set; }
        public RangeDto<int> NumberOfGuestsRange { get; set; }
        /// <summary>
        /// Nullable, so a hunt may have no upper active date.
        /// </summary>
        public DateTime? MaxActiveDate { get; set; }
        public string RecommendedCaliber { get; set; }
        public string SuccessRate { get; set; }
        public DepositStructureDto DepositStructure { get; set; }
        public FinalPaymentStructureDto FinalPaymentStructure { get; set; }
        public DiscountDto Discount { get; set; }
        public decimal HunterRate { get; set; }
        public decimal GuestRate { get; set; }
        public decimal OtherFee { get; set; }
        public string OtherFeeIncludes { get; set; }
        public string PaymentNotes { get; set; }
        public string Wounding { get; set; }
        public string Cancellation { get; set; }
        /// <summary>
        /// Nothing in this class ties PackagePrice and NumberOfPackages to IsPackage, so a reader
        /// should check IsPackage before relying on them.
        /// </summary>
        public bool IsPackage { get; set; }
        public decimal PackagePrice { get; set; }
        public RangeDto<int> NumberOfPackages { get; set; }
        /// <summary>
        /// Four independent flags: arrival and departure days, each charged or not, set separately
        /// for the accommodation rate and for the hunt daily rate.
        /// </summary>
        public bool ChargeAccommodationRateArrivalDay { get; set; }
        public bool ChargeAccommodationRateDepartureDay { get; set; }
        public bool ChargeHuntDailyRateArrivalDay { get; set; }
        public bool ChargeHuntDailyRateDepartureDay { get; set; }
        public bool RecentlyBooked { get; set; }
        public bool InstantlyBookable { get; set; }
        public bool IsMeatHunt { get; set; }
        public bool IsPremium { get; set; }
        public bool IsCancellationHunt { get; set; }
        public bool IsSeasonSpecial { get; set; }
        public bool DisabledFriendly { get; set; }
        public bool OtcTagAvailable { get; set; }
        /// <summary>
        /// Three separate discount flags, for hunt price, daily rate and animal price. They sit
        /// alongside the Discount object and the per-animal discount fields.
        /// </summary>
        public bool HasHuntPriceDiscount { get; set; }
        public bool HasDailyRateDiscount { get; set; }
        public bool HasAnimalPriceDiscount { get; set; }
        public List<LinkedListItemDto> ServicesIncludedInPrice { get; set; }
        public List<LinkedListItemDto> ServicesNotIncludedInPrice { get; set; }
        public List<HuntAnimalDto> HuntAnimals { get; set; }
        public List<AccommodationDto> Accommodations { get; set; }
        public string AccommodationSuggestion { get; set; }
        public List<ImageV2Dto> Images { get; set; }
        public List<VideoDto> Videos { get; set; }
        public HuntMinPriceDto Price { get; set; }
        /// <summary>
        /// A plain decimal that sits alongside the Price object.
        /// </summary>
        public decimal PriceInHuntCurrency { get; set; }
        /// <summary>
        /// Typed as the IList interface, unlike the List properties above.
        /// </summary>
        public IList<string> ShopifyCollectionIds { get; set; }
    }
}
