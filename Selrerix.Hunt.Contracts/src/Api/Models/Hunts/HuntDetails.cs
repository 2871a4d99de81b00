/*
 * Carries in one flat object what a hunt details view shows: the outfitter profile, territory
 * description, hunt terms, payment rules, rates and discounts, species and reviews. The class only
 * stores values, and its single method, GetAllImages, merges the image lists for a gallery.
 */
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Api.Models.Hunts;

public class HuntDetails
{
    /// <summary>
    /// Two currencies are held side by side. The class ties neither to any amount and converts
    /// nothing between them.
    /// </summary>
    public Currency Currency { get; set; }
    public Currency HuntCurrency { get; set; }

    public string OutfitterName { get; set; }
    public int OutfitterId { get; set; }

    public int? FoundationYear { get; set; }
    public string OutfitterCountry { get; set; }
    public int TerritoriesCount { get; set; }

    public string DirectSpeech { get; set; }
    public string StaffMemberPhotoUrl { get; set; }
    public string StaffMemberDetails { get; set; }

    public double AverageHuntersRating { get; set; }
    public int HunterReviewsCount { get; set; }


    public IList<VideoDto> Videos { get; set; }

    public PaymentMethods? DepositPaymentMethods { get; set; }
    public string OtherDepositPaymentMethods { get; set; }
    public PaymentMethods? FinalPaymentMethods { get; set; }
    public string OtherFinalPaymentMethods { get; set; }
    public bool OnlinePaymentsEnabled { get; set; }

    public string TerritoryCountry { get; set; }
    public string TerritoryRegion { get; set; }
    public int? YearOperatingSince { get; set; }
    /// <summary>
    /// The six terrain percentages are independent ints. Nothing here checks their range or that
    /// they add up to 100.
    /// </summary>
    public int PercentageOfPlains { get; set; }
    public int PercentageOfHills { get; set; }
    public int PercentageOfMountains { get; set; }
    public int PercentageOfFieldsBush { get; set; }
    public int PercentageOfForest { get; set; }
    public int PercentageOfAgriculturalLands { get; set; }
    /// <summary>
    /// Stored as decimal, the same type HuntMapMarker uses, so coordinates copy across without
    /// conversion.
    /// </summary>
    public decimal Latitude { get; set; }
    public decimal Longitude { get; set; }
    /// <summary>
    /// Size and fenced area are free-form strings, so they can't be compared or summed without
    /// parsing.
    /// </summary>
    public string TerritorySize { get; set; }
    public FenceType FenceType { get; set; }
    public string FencedArea { get; set; }
    public ForeignLanguages LanguagesSpokenByStaff { get; set; }

    public string NearestAirport { get; set; }
    public string DistanceFromAirport { get; set; }
    public bool HasTransferFromAirport { get; set; }

    public string DistanceFromRailway { get; set; }
    public bool HasTransferFromRailway { get; set; }

    public bool HasGunRental { get; set; }
    public string AdditionalTerritoryDetails { get; set; }

    public bool IsVaccinationRequired { get; set; }
    public string VaccinationDetails { get; set; }

    /// <summary>
    /// TerritoryServices is the only list declared nullable. The other lists have no initializer,
    /// so each stays null until it is assigned.
    /// </summary>
    public IList<string>? TerritoryServices { get; set; }
    public string NavigationGuidelines { get; set; }
    public IList<string> TerritoryImages { get; set; }
    public string AccommodationSuggestion { get; set; }
    public IList<AccommodationDetails> Accommodation { get; set; }

    public int Id { get; set; }
    public bool PackageTour { get; set; }
    public bool IsSoldOut { get; set; }
    public bool CancellationHunt { get; set; }
    public string HuntName { get; set; }
    public HuntingMethods TourTypes { get; set; }
    public HuntDifficulty TourDifficulty { get; set; }
    public GuidanceType GuidanceType { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// The hunt period bounds are required and the best period is optional. Nothing checks that a
    /// start precedes its end or that the best period falls inside the hunt period.
    /// </summary>
    public DateTime HuntPeriodStartDate { get; set; }
    public DateTime HuntPeriodEndDate { get; set; }
    public DateTime? BestPeriodStartDate { get; set; }
    public DateTime? BestPeriodEndDate { get; set; }
    /// <summary>
    /// Each Min/Max pair is stored as given, and Min &lt;= Max isn't enforced.
    /// </summary>
    public int HuntDurationMinDays { get; set; }
    public int HuntDurationMaxDays { get; set; }
    public int NumberOfHuntersMin { get; set; }
    public int NumberOfHuntersMax { get; set; }
    public int NumberOfGuestsMin { get; set; }
    public int NumberOfGuestsMax { get; set; }
    public int NumberOfPackagesMin { get; set; }
    public int NumberOfPackagesMax { get; set; }
    public bool InstantlyBookable { get; set; }
    public bool RecentlyBooked { get; set; }
    public bool DisabledFriendly { get; set; }
    public bool PremiumHunt { get; set; }
    public string? RecommendedCaliber { get; set; }
    public string? SuccessRate { get; set; }
    public IList<string> HuntImages { get; set; }
    public IList<string> SpeciesImages { get; set; }
    public DepositType DepositType { get; set; }
    public int DepositAmount { get; set; }
    public int? DepositDeadlineInDaysAfterBooking { get; set; }
    public FinalPaymentPeriod FinalPaymentPeriod { get; set; }
    public int? FinalPaymentDeadlineInDays { get; set; }
    public IList<string> ServicesIncludedInPrice { get; set; }
    public IList<string> ServicesNotIncludedInPrice { get; set; }
    public string PaymentNotes { get; set; }
    public IList<string> Wounding { get; set; }
    public IList<string> Cancellation { get; set; }

    /// <summary>
    /// Daily-rate discounts come both as a percentage and as an absolute amount, for hunters and
    /// for guests. The class applies neither, and the Has* flags below are set separately rather
    /// than derived from these values.
    /// </summary>
    public decimal HunterRate { get; set; }
    public decimal GuestRate { get; set; }
    public int HunterDailyRatePercentDiscount { get; set; }
    public int GuestDailyRatePercentDiscount { get; set; }
    public decimal HunterDailyRateAbsoluteDiscount { get; set; }
    public decimal GuestDailyRateAbsoluteDiscount { get; set; }

    public decimal OtherFee { get; set; }
    public string OtherFeeIncludes { get; set; }

    public int TotalPercentDiscount { get; set; }
    public decimal TotalAbsoluteDiscount { get; set; }

    public IList<SpeciesDetails> Species { get; set; }

    public bool HasTourPriceDiscount { get; set; }
    public bool HasDailyRateDiscount { get; set; }
    public bool HasTrophyFeeDiscount { get; set; }

    public int MinDaysCountBeforeHunt { get; set; }

    /// <summary>
    /// PriceFrom and PriceFromWithoutDiscount are supplied figures. Nothing here recomputes them
    /// from the rates and discounts above.
    /// </summary>
    public HuntPriceType TourPriceType { get; set; }
    public decimal PriceFrom { get; set; }
    public decimal PriceFromWithoutDiscount { get; set; }

    /// <summary>
    /// These counts and Duration aren't checked against the Min/Max limits above.
    /// </summary>
    public int HuntersCount { get; set; }
    public int GuestsCount { get; set; }
    public int Duration { get; set; }

    public IList<string> SpeciesIncluded { get; set; }

    public IList<Review> Reviews { get; set; }

    /// <summary>
    /// Images are taken in a fixed order: hunt, territory, each accommodation's images, then
    /// species. Distinct keeps the first copy of a repeated URL, so a photo shared by hunt and
    /// territory appears once, in the hunt position. All four lists and every accommodation's
    /// Images must be non-null, or the call fails.
    /// </summary>
    public IList<string> GetAllImages() =>
        HuntImages.Concat(TerritoryImages)
            .Concat(Accommodation.SelectMany(a => a.Images)).Concat(SpeciesImages)
            .Distinct()
            .ToList();

    /// <summary>
    /// Nullable, unlike most strings here, so an absent link is an expected state.
    /// </summary>
    public string? WebUrl { get; set; }
    public bool IsSeasonSpecial { get; set; }
}
