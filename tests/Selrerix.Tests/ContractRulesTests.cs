/*
 * Checks domain and API-model rules without running the app. It covers how a stay is clamped into
 * a season and how its days are counted, integer ranges with inclusive ends, enum order, display
 * names and flag checks, and how a hunt search filter and booking parameters become query values
 * and compare.
 */
using Selrerix.Domain;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;
using Xunit;

namespace Selrerix.Tests;

/// <summary>
/// Rules of 003/005 that the search, reserve and calendar jobs rest on.
/// </summary>
public class ContractRulesTests
{
    [Fact]
    public void ValidPeriod_ClampsArrivalIntoTheSeasonAndKeepsTheMinimumLength()
    {
        var seasonStart = new DateTime(2030, 9, 1);
        var seasonEnd = new DateTime(2030, 9, 30);

        // Arrival on 20 Aug falls before the season, so it moves to 1 Sep. The expected departure
        // of 5 Sep gives a five-day stay counted inclusively, which matches the 5 passed here.
        var early = HuntUtils.GetValidPeriod(new DateTime(2030, 8, 20), new DateTime(2030, 8, 22), 5, 7, seasonStart, seasonEnd);
        Assert.Equal((seasonStart, new DateTime(2030, 9, 5)), early);

        // With no departure given, an arrival on 29 Sep cannot fit five days before 30 Sep. The
        // expected period is therefore pulled back to 26 Sep and runs to the season end.
        var late = HuntUtils.GetValidPeriod(new DateTime(2030, 9, 29), null, 5, 7, seasonStart, seasonEnd);
        Assert.Equal((new DateTime(2030, 9, 26), seasonEnd), late);

        // Both ends count as whole days whatever their time of day, so 10 Sep 18:00 to 12 Sep is
        // expected to be 3.
        Assert.Equal(3, HuntUtils.GetDuration(new DateTime(2030, 9, 10, 18, 0, 0), new DateTime(2030, 9, 12)));
    }

    [Fact]
    public void Range_RejectsReversedBoundsAndIntersects()
    {
        // A start above the end is refused with the domain exception, not swapped.
        Assert.Throws<DomainViolationException>(() => new Range<int>(5, 1));
        var range = new Range<int>(1, 10);
        // Both bounds are inclusive: 10 counts as contained, and a shared end point of 10 counts
        // as an intersection. A range from 11 to 20 does not touch this one.
        Assert.True(range.Contains(10));
        Assert.True(range.Intersects(new Range<int>(10, 20)));
        Assert.False(range.Intersects(new Range<int>(11, 20)));
    }

    [Fact]
    public void EnumValues_FollowOrderAndFlagsAcceptOnlyDefinedBits()
    {
        // GetValues is expected to list members in their declared order, with Easy first. The
        // display name of Regular differs from its member name.
        Assert.Equal(HuntDifficulty.Easy, Enum<HuntDifficulty>.GetValues().First());
        Assert.Equal("Moderate", HuntDifficulty.Regular.DisplayName());

        // A combination of two defined bits passes without throwing. A single bit with no defined
        // member is refused.
        Guard.AssertIsValueDefinedInEnum(HuntDifficulty.Easy | HuntDifficulty.Extreme, "difficulty");
        Assert.Throws<DomainViolationException>(() => Guard.AssertIsValueDefinedInEnum((HuntDifficulty)(1 << 10), "difficulty"));
    }

    [Fact]
    public void SearchFilterQuery_DropsUnsetValuesAndNumbersSpecies()
    {
        var filter = new HuntSearchFilter
        {
            Destination = "Texas",
            Discounted = false,
            PremiumHunt = true,
            HuntersCount = 0,
            GuestsCount = 2,
            Species = new List<string> { "Elk", " ", "Moose" }
        };

        // Unset values such as false and 0 are left out of the query. The blank species entry is
        // skipped, so Moose takes index 1 right after Elk.
        var query = filter.ToUrlParams().ToDictionary(p => p.Key, p => p.Value);

        Assert.False(query.ContainsKey("Discounted"));
        Assert.False(query.ContainsKey("HuntersCount"));
        Assert.Equal(true, query["PremiumHunt"]);
        Assert.Equal(2, query["GuestsCount"]);
        Assert.Equal("Moose", query["Species[1]"]);
        Assert.Equal(4, filter.ConditionsCount());
    }

    [Fact]
    public void BookingParameters_EqualWhenTheirQueriesMatch()
    {
        // A species order whose Count is 0 leaves the parameters equal to ones with no species
        // order. A different hunter count makes them unequal.
        var a = new BookingParameters { HuntId = 3, HuntersCount = 2, SpeciesOrder = new List<SpeciesOrder> { new() { TourSpeciesId = 7, Count = 0 } } };
        var b = new BookingParameters { HuntId = 3, HuntersCount = 2 };

        Assert.True(a.Equals(b));
        Assert.False(a.Equals(new BookingParameters { HuntId = 3, HuntersCount = 1 }));
    }
}
