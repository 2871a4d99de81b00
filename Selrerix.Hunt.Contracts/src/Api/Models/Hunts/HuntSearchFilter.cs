/*
 * Describes a hunt search and turns it into other forms. IsValid checks the date range, while the
 * IsEmpty family and ConditionsCount report which criteria are set. ToUrlParams flattens the
 * filter into key/value pairs and drops unset values. Equals builds those pairs for both filters
 * and compares them, so two filters are equal exactly when they serialize to the same pairs; for
 * example, ComboHunt null and ComboHunt false both produce no pair. No state is shared beyond the
 * properties themselves.
 */
using System.Globalization;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Territories;

namespace Selrerix.Hunt.Api.Models.Hunts;

/// <summary>
/// Фильтр поиска охот.
/// </summary>
public class HuntSearchFilter
{
    /// <summary>
    /// Дефолтный фильтр.
    /// </summary>
    public static HuntSearchFilter Default => new HuntSearchFilter
    {
        Currency = Currency.UsDollar
    };

    /// <summary>
    /// Валюта результата.
    /// </summary>
    public Currency Currency { get; set; }

    /// <summary>
    /// Часть местонахождения.
    /// </summary>
    public string? Destination { get; set; }
    
    /// <summary>
    /// Вид охоты.
    /// </summary>
    public IList<string>? Species { get; set; }

    /// <summary>
    /// Признак совмещенной охоты.
    /// </summary>
    public bool? ComboHunt { get; set; }

    /// <summary>
    /// От.
    /// </summary>
    public DateTime? From { get; set; }

    /// <summary>
    /// До.
    /// </summary>
    public DateTime? To { get; set; }

    /// <summary>
    /// Кол-во охотников.
    /// </summary>
    public int? HuntersCount { get; set; }

    /// <summary>
    /// Кол-во гостей.
    /// </summary>
    public int? GuestsCount { get; set; }

    /// <summary>
    /// Типы тура.
    /// </summary>
    public HuntingMethods? TourTypes { get; set; }

    /// <summary>
    /// Уровни сложности тура.
    /// </summary>
    public HuntDifficulty? TourDifficulties { get; set; }

    /// <summary>
    /// Возможные типы свобод.
    /// </summary>
    public FenceType? FenceTypes { get; set; }

    /// <summary>
    /// Возможные языки.
    /// </summary>
    public ForeignLanguages? Languages { get; set; }

    /// <summary>
    /// Возможные типы проводки.
    /// </summary>
    public GuidanceType? GuidanceTypes { get; set; }

    /// <summary>
    /// Возможные категории животных (только для Африки).
    /// </summary>
    public GameClassification? GameClassifications { get; set; }

    /// <summary>
    /// Сколько от.
    /// </summary>
    public int? DurationMin { get; set; }

    /// <summary>
    /// Сколько до.
    /// </summary>
    public int? DurationMax { get; set; }
    
    /// <summary>
    /// В прокат предоставляется оружие.
    /// </summary>
    public bool? GunRental { get; set; }

    /// <summary>
    /// Есть трансфер из аэропорта.
    /// </summary>
    public bool? TransferFromAirport { get; set; }

    /// <summary>
    /// Только новые сезоны.
    /// </summary>
    public bool? NewToursOnly { get; set; }

    /// <summary>
    /// Только местные охоты.
    /// </summary>
    public bool? LocalHuntsOnly { get; set; }

    /// <summary>
    /// Только со скидкой.
    /// </summary>
    public bool? Discounted { get; set; }

    /// <summary>
    /// Только комплексные охоты.
    /// </summary>
    public bool? PackageTour { get; set; }

    /// <summary>
    /// Только туры с отменой.
    /// </summary>
    public bool? CancellationHunt { get; set; }

    /// <summary>
    /// Только с новыми сезонами.
    /// </summary>
    public bool? NewHuntsOnly { get; set; }

    /// <summary>
    /// Только премиум.
    /// </summary>
    public bool? PremiumHunt { get; set; }

    /// <summary>
    /// Мгновенное бронирование возможно.
    /// </summary>
    public bool? InstantBooking { get; set; }

    /// <summary>
    /// Включая охоты с возможностью полной онлайн-оплаты.
    /// </summary>
    public bool? OnlinePayment { get; set; }

    /// <summary>
    /// Минимальная цена.
    /// </summary>
    public decimal? MinPrice { get; set; }

    /// <summary>
    /// Максимальная цена.
    /// </summary>
    public decimal? MaxPrice { get; set; }
    
    /// <summary>
    /// ИД свободы.
    /// </summary>
    public int? TerritoryId { get; set; }

    /// <summary>
    /// Ид навигатора.
    /// </summary>
    public int? OutfitterId { get; set; }

    /// <summary>
    /// ПИД навигатора.
    /// </summary>
    public string? OutfitterPid { get; set; }

    /// <summary>
    /// Название навигатора.
    /// </summary>
    public string? Outfitter { get; set; }

    /// <summary>
    /// Подходит для людей с инвалидностью.
    /// </summary>
    public bool? DisabledFriendly { get; set; }

    /// <summary>
    /// Семейное.
    /// </summary>
    public bool? FamilyFriendly { get; set; }

    /// <summary>
    /// Включена рыбалка.
    /// </summary>
    public bool? Fishing { get; set; }

    /// <summary>
    /// Включена верховая езда.
    /// </summary>
    public bool? HorseRiding { get; set; }

    /// <summary>
    /// Включены экскурсии.
    /// </summary>
    public bool? Excursions { get; set; }

    /// <summary>
    /// Есть открытая РТ.
    /// </summary>
    public bool? OtcTagAvailable { get; set; }

    /// <summary>
    /// Тег.
    /// </summary>
    public string? Tag { get; set; }

    /// <summary>
    /// ИД объединения.
    /// </summary>
    public int? AssociationId { get; set; }

    /// <summary>
    /// Валиден ли фильтр?
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
        // Only a fully specified range is checked: From later than To returns false, and a missing
        // bound on either side makes the filter valid. Equal dates pass, so a one-day range is
        // allowed.
        return (From.HasValue && To.HasValue) ? From.Value <= To.Value : true;
    }
    
    /// <summary>
    /// Пустой фильтр?
    /// </summary>
    /// <returns></returns>
    public bool IsEmpty() => IsDestinationEmpty() && IsEverythingNonIncludingDestinationIsEmpty();

    /// <summary>
    /// Не указано местоположение в фильтре?
    /// </summary>
    /// <returns></returns>
    public bool IsDestinationEmpty() => string.IsNullOrWhiteSpace(Destination);

    /// <summary>
    /// Пуст ли фильтр не включая местоположение?
    /// </summary>
    /// <returns></returns>
    public bool IsEverythingNonIncludingDestinationIsEmpty()
        => Species.IsEmpty() &&
           !(ComboHunt ?? false) &&
           !From.HasValue &&
           !To.HasValue &&
           !HuntersCount.HasValue &&
           !GuestsCount.HasValue &&
           !(Discounted ?? false) &&
           !(PackageTour ?? false) &&
           !(CancellationHunt ?? false) &&
           !(NewHuntsOnly ?? false) &&
           !(PremiumHunt ?? false) &&
           !TerritoryId.HasValue &&
           !TourTypes.HasValue &&
           !TourDifficulties.HasValue &&
           !FenceTypes.HasValue &&
           !Languages.HasValue &&
           !DurationMin.HasValue &&
           !DurationMax.HasValue &&
           !GunRental.HasValue &&
           !TransferFromAirport.HasValue &&
           !LocalHuntsOnly.HasValue &&
           !OutfitterId.HasValue && string.IsNullOrEmpty(OutfitterPid) &&
           !MinPrice.HasValue &&
           !MaxPrice.HasValue &&
           !GameClassifications.HasValue && string.IsNullOrEmpty(Outfitter) && string.IsNullOrEmpty(Tag) &&
           !GuidanceTypes.HasValue &&
           !DisabledFriendly.HasValue &&
           !FamilyFriendly.HasValue &&
           !Fishing.HasValue &&
           !HorseRiding.HasValue &&
           !Excursions.HasValue &&
           !AssociationId.HasValue &&
           !OtcTagAvailable.HasValue &&
           !(InstantBooking ?? false) &&
           !(OnlinePayment ?? false)
           ;

    /// <summary>
    /// Задано ли в фильтре что-либо, кроме местоположения и вида животного?
    /// </summary>
    /// <returns></returns>
    public bool IsSomethingNotNonExcludingDestinationAndSpecies()
        =>
           !(!From.HasValue &&
           !To.HasValue &&
           !HuntersCount.HasValue &&
           !GuestsCount.HasValue &&
           !(Discounted ?? false) &&
           !(PackageTour ?? false) &&
           !(CancellationHunt ?? false) &&
           !(NewHuntsOnly ?? false) &&
           !(PremiumHunt ?? false) &&
           !TerritoryId.HasValue &&
           !TourTypes.HasValue &&
           !TourDifficulties.HasValue &&
           !FenceTypes.HasValue &&
           !Languages.HasValue &&
           !DurationMin.HasValue &&
           !DurationMax.HasValue &&
           !GunRental.HasValue &&
           !TransferFromAirport.HasValue &&
           !LocalHuntsOnly.HasValue &&
           !OutfitterId.HasValue && string.IsNullOrEmpty(OutfitterPid) &&
           !MinPrice.HasValue &&
           !MaxPrice.HasValue &&
           !GameClassifications.HasValue && string.IsNullOrEmpty(Outfitter) && string.IsNullOrEmpty(Tag) &&
           !GuidanceTypes.HasValue &&
           !DisabledFriendly.HasValue &&
           !FamilyFriendly.HasValue &&
           !Fishing.HasValue &&
           !HorseRiding.HasValue &&
           !Excursions.HasValue &&
           !AssociationId.HasValue &&
           !OtcTagAvailable.HasValue &&
           !(InstantBooking ?? false) && 
           !(OnlinePayment ?? false))
        ;

    /// <summary>
    /// Builds the query parameters for this filter. Dates are cut to invariant yyyy-MM-dd, enum
    /// properties become numbers through EnumToNumber, and each species gets its own indexed key.
    /// Currency is always present because it is a non-nullable enum, so even Default yields at
    /// least one pair.
    /// </summary>
    public IList<KeyValuePair<string, object?>> ToUrlParams()
    {
        // The Where removes any entry whose value ends up null, so unset properties never reach
        // the list, and neither do flags that TrueOnly or PositiveOnly turn into null. ToList
        // gives a mutable list so that species pairs can be appended.
        var result = new Dictionary<string, object?>
        {
            ["Currency"] = Currency,
            ["Destination"] = Destination,
            ["ComboHunt"] = ComboHunt.TrueOnly(),
            ["From"] = From?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            ["To"] = To?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            ["HuntersCount"] = HuntersCount.PositiveOnly(),
            ["GuestsCount"] = GuestsCount.PositiveOnly(),
            ["Discounted"] = Discounted.TrueOnly(),
            ["PackageTour"] = PackageTour.TrueOnly(),
            ["CancellationHunt"] = CancellationHunt.TrueOnly(),
            ["NewHuntsOnly"] = NewHuntsOnly.TrueOnly(),
            ["PremiumHunt"] = PremiumHunt.TrueOnly(),
            ["TerritoryId"] = TerritoryId.PositiveOnly(),
            ["TourTypes"] = EnumToNumber(TourTypes),
            ["TourDifficulties"] = EnumToNumber(TourDifficulties),
            ["FenceTypes"] = EnumToNumber(FenceTypes),
            ["Languages"] = EnumToNumber(Languages),
            ["DurationMin"] = DurationMin,
            ["DurationMax"] = DurationMax,
            ["GunRental"] = GunRental.TrueOnly(),
            ["TransferFromAirport"] = TransferFromAirport.TrueOnly(),
            ["LocalHuntsOnly"] = LocalHuntsOnly.TrueOnly(),
            ["OutfitterId"] = OutfitterId,
            ["OutfitterPid"] = OutfitterPid,
            ["MinPrice"] = MinPrice,
            ["MaxPrice"] = MaxPrice,
            ["GameClassifications"] = EnumToNumber(GameClassifications),
            ["Outfitter"] = Outfitter,
            ["Tag"] = Tag,
            ["GuidanceTypes"] = EnumToNumber(GuidanceTypes),
            ["DisabledFriendly"] = DisabledFriendly.TrueOnly(),
            ["FamilyFriendly"] = FamilyFriendly.TrueOnly(),
            ["Fishing"] = Fishing.TrueOnly(),
            ["HorseRiding"] = HorseRiding.TrueOnly(),
            ["Excursions"] = Excursions.TrueOnly(),
            ["AssociationId"] = AssociationId,
            ["OtcTagAvailable"] = OtcTagAvailable.TrueOnly(),
            ["InstantBooking"] = InstantBooking.TrueOnly(),
            ["OnlinePayment"] = OnlinePayment.TrueOnly()
        }.Where(kvp => kvp.Value is not null).ToList();

        // Species entries go after the fixed keys, one pair per non-blank name; a null Species
        // adds nothing.
        if (Species is not null)
        {
            // The index advances only for names that are kept, so the keys stay contiguous:
            // Species of Elk, blank, Moose yields Species[0]=Elk and Species[1]=Moose.
            var animalIndex = 0;
            foreach (var animal in Species.Where(s => !string.IsNullOrWhiteSpace(s)))
                result.Add(new KeyValuePair<string, object?>($"{nameof(Species)}[{animalIndex++}]", animal));
        }

        return result;
    }

    /// <summary>
    /// Reports whether the filter lists the given species name, compared ordinally and ignoring
    /// case, so elk matches Elk.
    /// </summary>
    public bool ContainsAnimal(string animal)
    {
        // A filter without species, or a blank query name, never matches.
        if (Species == null)
            return false;
        
        if (string.IsNullOrWhiteSpace(animal))
            return false;
        
        // animal is non-blank at this point, so it serves as the receiver of Equals; null entries
        // in Species just compare unequal.
        return Species.Any(s => animal.Equals(s, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Counts how many search criteria are set, one per criterion; a species list counts once
    /// however many names it holds. Currency and NewToursOnly are not counted. Example: Destination
    /// set, HuntersCount 2 and GunRental false give 3.
    /// </summary>
    public int ConditionsCount()
    {
        var result = 0;

        if (!Destination.IsEmpty())
            result++;

        if (!Species.IsEmpty())
            result++;
        
        // Flags tested with ?? false count only when true; a null or an explicit false adds
        // nothing.
        if (ComboHunt ?? false)
            result++;

        // From and To count separately, so a full date range adds 2.
        if (From.HasValue)
            result++;

        if (To.HasValue)
            result++;

        // This is a lifted comparison: a null or zero count is skipped, and only a positive number
        // adds one.
        if (HuntersCount > 0)
            result++;

        if (GuestsCount > 0)
            result++;
        
        if (Discounted ?? false)
            result++;

        if (PackageTour ?? false)
            result++;

        if (CancellationHunt ?? false)
            result++;

        if (NewHuntsOnly ?? false)
            result++;

        if (PremiumHunt ?? false)
            result++;

        // Ids, durations and enum properties count whenever they hold a value, including zero.
        if (TerritoryId.HasValue)
            result++;

        if (TourTypes.HasValue)
            result++;

        if (TourDifficulties.HasValue)
            result++;

        if (FenceTypes.HasValue)
            result++;

        if (Languages.HasValue)
            result++;

        if (DurationMin.HasValue)
            result++;

        if (DurationMax.HasValue)
            result++;

        // GunRental, TransferFromAirport and LocalHuntsOnly count whenever they hold a value, so
        // an explicit false counts just like true.
        if (GunRental.HasValue)
            result++;

        if (TransferFromAirport.HasValue)
            result++;

        if (LocalHuntsOnly.HasValue)
            result++;

        if (OutfitterId.HasValue)
            result++;

        // OutfitterPid, Outfitter and Tag count only when non-empty; a whitespace-only string
        // still counts.
        if (!string.IsNullOrEmpty(OutfitterPid))
            result++;

        if (MinPrice.HasValue)
            result++;

        if (MaxPrice.HasValue)
            result++;

        if (GameClassifications.HasValue)
            result++;

        if (!string.IsNullOrEmpty(Outfitter))
            result++;

        if (!string.IsNullOrEmpty(Tag))
            result++;

        if (GuidanceTypes.HasValue)
            result++;

        // DisabledFriendly through OtcTagAvailable are again tested with HasValue, so false adds
        // one as well.
        if (DisabledFriendly.HasValue)
            result++;

        if (FamilyFriendly.HasValue)
            result++;

        if (Fishing.HasValue)
            result++;

        if (HorseRiding.HasValue)
            result++;

        if (Excursions.HasValue)
            result++;

        if (AssociationId.HasValue)
            result++;

        if (OtcTagAvailable.HasValue)
            result++;

        // InstantBooking and OnlinePayment follow the true-only rule instead.
        if (InstantBooking ?? false)
            result++;

        if (OnlinePayment ?? false)
            result++;

        return result;
    }

    /// <summary>
    /// Compares two filters through their URL parameters rather than property by property, so
    /// properties that serialize the same compare equal: GunRental false and null both drop out of
    /// the list and match. Currency and species order take part, and species names are compared
    /// case-sensitively.
    /// </summary>
    public bool Equals(HuntSearchFilter? other)
    {
        // A null argument is never equal.
        if (other == null)
            return false;

        var thisParams = ToUrlParams();
        var otherParams = other.ToUrlParams();
        // Different pair counts settle the answer without sorting.
        if (thisParams.Count != otherParams.Count)
            return false;

        // Sorting both lists by key lines up matching parameters, so the builder's order does not
        // matter. Keys sort as strings, so Species[10] comes before Species[2], the same way on
        // both sides.
        thisParams = thisParams.OrderBy(p => p.Key).ToList();
        otherParams = otherParams.OrderBy(p => p.Key).ToList();

        var result = true;
        // The loop stops at the first mismatch. Value is never null here because ToUrlParams drops
        // nulls. Values compare by their boxed type, so a long from EnumToNumber matches only a
        // long, and decimal 1.0 equals 1.00.
        for (int i = 0; i < thisParams.Count && result; ++i)
            result = thisParams[i].Key.Equals(otherParams[i].Key) &&
                     thisParams[i].Value!.Equals(otherParams[i].Value);

        return result;
    }
    
    /// <summary>
    /// Converts a nullable enum to its underlying integer value as a long and keeps null as null,
    /// so ToUrlParams drops the pair. The parameter then carries a number rather than the member
    /// name.
    /// </summary>
    private long? EnumToNumber<TEnum>(TEnum? value)
        where TEnum : struct
    {
        return value.HasValue ? Convert.ToInt64(value.Value) : null;
    }
}
