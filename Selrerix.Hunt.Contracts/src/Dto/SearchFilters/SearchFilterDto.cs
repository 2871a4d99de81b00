/*
 * Holds the hunt search criteria from the form and several hidden ones, and turns them into URL
 * parameters. Nearly every criterion is nullable, so null means not chosen. For most boolean
 * criteria, false is treated like null by both the emptiness check and ToUrlParams. IsEmpty
 * combines a country check with a check of everything else, and callers can run each part on its
 * own. ToUrlParams drops unset values through the helpers at the end, sends enums as numbers and
 * repeats the Animals key once per animal.
 */
namespace Selrerix.Hunt.Dto.SearchFilters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Selrerix.Hunt.Domain.AnimalTypes;
    using Selrerix.Hunt.Domain.Hunts;
    using Selrerix.Hunt.Domain.Territories;

    public class SearchFilterDto
    {
        #region properties

        #region choose tour
        public string Country { get; set; }
        /// <summary>
        /// Null or whitespace entries are skipped by ToUrlParams.
        /// </summary>
        public IList<string> Animals { get; set; }
        /// <summary>
        /// ComboHunt is written to the URL as is, including false, and is not read by the emptiness
        /// check.
        /// </summary>
        public bool? ComboHunt { get; set; }
        #endregion
        #region your dates
        /// <summary>
        /// Either date may be set alone; IsValid compares them only when both are set.
        /// </summary>
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        #endregion
        #region party size
        public int? HuntersCount { get; set; }
        public int? GuestsCount { get; set; }
        #endregion
        #region hunt cathegory
        /// <summary>
        /// Enum criteria go out as their underlying integers through EnumToNumber, not as names.
        /// </summary>
        public HuntingMethods? TourTypes { get; set; }
        public HuntDifficulty? TourDifficulties { get; set; }
        public FenceType? FenceTypes { get; set; }
        public ForeignLanguages? Languages { get; set; }
        public GuidanceType? GuidanceTypes { get; set; }
        public int? DurationMin { get; set; }
        public int? DurationMax { get; set; }
        #endregion
        #region services
        /// <summary>
        /// For these flags only true is a criterion: false and null both count as empty and are
        /// left out of the URL.
        /// </summary>
        public bool? GunRental { get; set; }
        public bool? TransferFromAirport { get; set; }
        public bool? Discounted { get; set; }
        public bool? PackageTour { get; set; }
        public bool? NewToursOnly { get; set; }
        public bool? CancellationHunt { get; set; }
        public bool? LocalHuntsOnly { get; set; }
        public bool? PremiumHunt { get; set; }
        public bool? InstantBooking { get; set; }
        public bool? OnlinePayment { get; set; }

        #region special services
        public bool? DisabledFriendly { get; set; }
        public bool? FamilyFriendly { get; set; }
        public bool? Fishing { get; set; }
        public bool? HorseRiding { get; set; }
        public bool? Excursions { get; set; }
        #endregion
        #endregion
        #region profile of the hunt
        public GameClassification? GameClassifications { get; set; }
        #endregion

        #region priceRange
        /// <summary>
        /// Currency is not read by the emptiness check and is not written by ToUrlParams.
        /// </summary>
        public Currency? Currency { get; set; }
        public decimal? MinPrice { get; set; } // currency will be same as HuntMinPrice.Currency
        public decimal? MaxPrice { get; set; }
        #endregion

        #region search filters not shown in UI
        public string Outfitter { get; set; }
        /// <summary>
        /// Unlike the service flags, any value here counts, so false still makes the filter
        /// non-empty and is written to the URL.
        /// </summary>
        public bool? OtcTagAvailable { get; set; }
        public int? TerritoryId { get; set; }
        public int? OutfitterId { get; set; }
        public string OutfitterPid { get; set; }
        public string Tag { get; set; }
        public int? AssociationId { get; set; }
        #endregion

        #endregion properties

        #region public methods

        /// <summary>
        /// True only when both the country and every other criterion are unset.
        /// </summary>
        public bool IsEmpty()
        {
            return IsCountryEmpty() && IsEverythingNonIncludingCountryIsEmpty();
        }

        public bool IsCountryEmpty()
        {
            return string.IsNullOrWhiteSpace(this.Country);
        }

        public bool IsEverythingNonIncludingCountryIsEmpty()
        {
            // Animals counts as empty when it is null, has no entries, or its first entry equals
            // string.Empty; a first entry of spaces counts as a criterion. Each flag read through
            // GetValueOrDefault counts only when true, while HasValue members count whenever they
            // are set.
            return (this.Animals == null || this.Animals.Count == 0 || this.Animals.FirstOrDefault() == string.Empty)
                   && !this.From.HasValue
                   && !this.To.HasValue
                   && !this.HuntersCount.HasValue
                   && !this.GuestsCount.HasValue
                   && !this.TourTypes.HasValue
                   && !this.TourDifficulties.HasValue
                   && !this.FenceTypes.HasValue
                   && !this.Languages.HasValue
                   && !this.DurationMin.HasValue
                   && !this.DurationMax.HasValue
                   && !this.GunRental.GetValueOrDefault()
                   && !this.TransferFromAirport.GetValueOrDefault()
                   && !this.Discounted.GetValueOrDefault()
                   && !this.PackageTour.GetValueOrDefault()
                   && !this.LocalHuntsOnly.GetValueOrDefault()
                   && !this.NewToursOnly.GetValueOrDefault()
                   && !this.PremiumHunt.GetValueOrDefault()
                   && !this.CancellationHunt.GetValueOrDefault()
                   && !this.TerritoryId.HasValue
                   && !this.OutfitterId.HasValue
                   && string.IsNullOrWhiteSpace(this.OutfitterPid)
                   && !this.MinPrice.HasValue
                   && !this.MaxPrice.HasValue
                   && !this.GameClassifications.HasValue
                   && string.IsNullOrWhiteSpace(this.Outfitter)
                   && string.IsNullOrWhiteSpace(this.Tag)
                   && !this.GuidanceTypes.HasValue
                   && !DisabledFriendly.GetValueOrDefault()
                   && !FamilyFriendly.GetValueOrDefault()
                   && !Fishing.GetValueOrDefault()
                   && !HorseRiding.GetValueOrDefault()
                   && !Excursions.GetValueOrDefault()
                   && !AssociationId.HasValue
                   && !OtcTagAvailable.HasValue
                   && !InstantBooking.GetValueOrDefault()
                   && !OnlinePayment.GetValueOrDefault();
        }
        
        /// <summary>
        /// A filter with one date or none is valid. With both dates set, From equal to To passes,
        /// and From later than To fails. Durations and prices are not checked.
        /// </summary>
        public bool IsValid()
        {
            if (this.From.HasValue && this.To.HasValue)
                return this.From.Value <= this.To.Value;
            return true;
        }
        
        /// <summary>
        /// Each pair whose value is null is dropped, so unset criteria, false service flags and
        /// blank strings never reach the URL.
        /// </summary>
        public UrlParams ToUrlParams()
        {
            // Keys must be unique, because the collection initializer calls Add, which throws at
            // runtime on a repeated key.
            var pairs = new Dictionary<string, object>
            {
                {"Country", NonEmptyStringOnly(this.Country)},
                {"From", this.From?.ToString("s", CultureInfo.InvariantCulture)},
                {"To", this.To?.ToString("s", CultureInfo.InvariantCulture)},
                {"HuntersCount", this.HuntersCount},
                {"GuestsCount", this.GuestsCount},
                {"TourTypes", this.EnumToNumber(this.TourTypes)},
                {"TourDifficulties", this.EnumToNumber(this.TourDifficulties)},
                {"FenceTypes", EnumToNumber(this.FenceTypes)},
                {"Languages", EnumToNumber(this.Languages)},
                {"DurationMin", this.DurationMin},
                {"DurationMax", this.DurationMax},
                {"GunRental", TrueOnly(this.GunRental)},
                {"TransferFromAirport", TrueOnly(this.TransferFromAirport)},
                {"Discounted", TrueOnly(this.Discounted)},
                {"PackageTour", TrueOnly(this.PackageTour)},
                {"NewToursOnly", TrueOnly(this.NewToursOnly)},
                {"PremiumHunt", TrueOnly(this.PremiumHunt)},
                {"LocalHuntsOnly", TrueOnly(this.LocalHuntsOnly)},
                {"CancellationHunt", TrueOnly(this.CancellationHunt)},
                {"TerritoryId", this.TerritoryId},
                {"OutfitterId", this.OutfitterId},
                {"OutfitterPid", NonEmptyStringOnly(this.OutfitterPid)},
                {"MinPrice", this.MinPrice},
                {"MaxPrice", this.MaxPrice},
                {"GameClassifications", this.EnumToNumber(this.GameClassifications)},
                {"Outfitter", NonEmptyStringOnly(this.Outfitter)},
                {"Tag", NonEmptyStringOnly(this.Tag)},
                {"ComboHunt", this.ComboHunt},
                {"GuidanceTypes", this.EnumToNumber(this.GuidanceTypes)},

                {"DisabledFriendly", TrueOnly(this.DisabledFriendly)},
                {"FamilyFriendly", TrueOnly(this.FamilyFriendly)},
                {"Fishing", TrueOnly(this.Fishing)},
                {"HorseRiding", TrueOnly(this.HorseRiding)},
                {"Excursions", TrueOnly(this.Excursions)},
                {"AssociationId", this.AssociationId},
                {"OtcTagAvailable", this.OtcTagAvailable},
                {"InstantBooking", TrueOnly(this.InstantBooking)},
                {"OnlinePayment", TrueOnly(this.OnlinePayment)},
            }.Where(kvp => kvp.Value != null).ToList();
            
            // Animals are appended after the null filter as repeated pairs under one key, which
            // the dictionary above could not hold; two animals give two Animals entries.
            if (this.Animals != null)
            {
                foreach (var animalType in this.Animals.Where(a => !string.IsNullOrWhiteSpace(a)))
                    pairs.Add(new KeyValuePair<string, object>("Animals", animalType));
            }
            
            var urlParams = new UrlParams(pairs);
            
            return urlParams;
        }

        #endregion public methods

        #region Helpers

        /// <summary>
        /// Convert.ToInt64 on a boxed enum returns its underlying value, so a value whose number is
        /// 5 is sent as 5; an unset value stays null and is dropped.
        /// </summary>
        private long? EnumToNumber<TEnum>(TEnum? value)
            where TEnum : struct
        {
            if (value.HasValue)
            {
                return Convert.ToInt64(value.Value);
            }
            return null;
        }
        
        /// <summary>
        /// Maps true to true and both false and null to null, so only a set flag survives the null
        /// filter.
        /// </summary>
        private bool? TrueOnly(bool? value)
        {
            if (value.GetValueOrDefault())
            {
                return true;
            }

            return null;
        }
        
        /// <summary>
        /// Blank strings become null; any other string passes through untrimmed.
        /// </summary>
        private string NonEmptyStringOnly(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }
        
        #endregion Helpers
    }
}
