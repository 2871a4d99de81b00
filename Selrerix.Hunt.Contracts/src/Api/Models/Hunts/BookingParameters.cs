/*
 * Holds the parameters of a hunt booking request, turns them into URL parameters, and compares two
 * requests by those parameters. ToUrlParams collects the scalar fields, drops the unset ones and
 * then appends indexed species entries. Equals builds those pairs for both objects and compares
 * them key by key, so only what ToUrlParams emits affects equality.
 */
using System.Globalization;

namespace Selrerix.Hunt.Api.Models.Hunts;

public class BookingParameters
{
    public Currency? Currency { get; set; }
    public int HuntId { get; set; }
    public DateTime? ArrivalDate { get; set; }
    public DateTime? DepartureDate { get; set; }
    public int? NumberOfPackages { get; set; }
    public int? HuntersCount { get; set; }
    public int? GuestsCount { get; set; }
    public int? SelectedAccommodationId { get; set; }
    public IList<SpeciesOrder>? SpeciesOrder { get; set; }
    public string? PromoCode { get; set; }

    /// <summary>
    /// True when the list is non-null and has any element, even if ToUrlParams would skip every
    /// entry in it.
    /// </summary>
    public bool HasSpecies() => SpeciesOrder?.Any() ?? false;

    public UrlParams ToUrlParams()
    {
        // Dates use yyyy-MM-dd with the invariant culture, so the text doesn't depend on the
        // server locale. HuntId is a non-nullable int, so it is always emitted, even when 0.
        var simpleParams = new Dictionary<string, object?>
        {
            { nameof(Currency), Currency },
            { nameof(HuntId), HuntId },
            { nameof(ArrivalDate), ArrivalDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
            { nameof(DepartureDate), DepartureDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
            { nameof(NumberOfPackages), NumberOfPackages },
            { nameof(HuntersCount), HuntersCount },
            { nameof(GuestsCount), GuestsCount },
            { nameof(SelectedAccommodationId), SelectedAccommodationId }
        };

        // Unset optional fields produce no parameter at all. PromoCode is never added, so it has
        // no effect on the URL or on Equals.
        var simpleParamsList = simpleParams.Where(kvp => kvp.Value != null).ToList();

        // Manually add complex list
        if (SpeciesOrder != null)
        {
            var index = 0;
            // Null entries and entries without a positive Count are skipped, and index counts only
            // the emitted entries. For counts 2, 0, 1 the output has SpeciesOrder[0] and
            // SpeciesOrder[1], and the latter holds the third item.
            foreach (var species in SpeciesOrder.Where(s => s?.Count > 0))
            {
                simpleParamsList.Add(new KeyValuePair<string, object?>($"{nameof(SpeciesOrder)}[{index}].{nameof(species.TourSpeciesId)}", species.TourSpeciesId));
                simpleParamsList.Add(new KeyValuePair<string, object?>($"{nameof(SpeciesOrder)}[{index}].{nameof(species.Count)}", species.Count));
                index++;
            }
        }

        var n = new UrlParams(simpleParamsList);
        return n;
    }



    /// <summary>
    /// Compares all parameters that are involved in the calculation 
    /// </summary>
    public bool Equals(BookingParameters? other)
    {
        if (other is null)
            return false;

        var ps1 = ToUrlParams();
        var ps2 = other.ToUrlParams();

        if (ps1.Count != ps2.Count)
            return false;

        // Sorting by key makes the comparison independent of insertion order, so equal key sets
        // line up index by index.
        var list1 = ps1.OrderBy(p => p.Key).ToList();
        var list2 = ps2.OrderBy(p => p.Key).ToList();

        var equal = true;
        // Stops at the first mismatch. Values are compared with object.Equals on boxed values, so
        // int 3 equals int 3 but not long 3.
        for (var i = 0; i < list1.Count & equal; i++)
            equal = list1[i].Key.Equals(list2[i].Key) && list1[i].Value.Equals(list2[i].Value);

        return equal;
    }

}
