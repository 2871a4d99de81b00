// J10-J24: home carousels, quick search, the hunt list (search, sort, filters, map, favorites), the media gallery,
// hunt details (favorite, share, reviews), the outfitter page and its reviews, and the price calculator.
using System.Globalization;
using Xunit;

namespace Selrerix.Tests.Jobs;

/// <summary>
/// Each test starts a fresh app through AppTest, and most of them begin logged out from Home.
/// </summary>
public sealed class DiscoveryJobsTests(ServerFixture server) : AppTest(server)
{
    /// <summary>
    /// All shared texts are joined into one string, so a single Contains can look through every
    /// entry.
    /// </summary>
    private static string Outbox => string.Join("\n", Microsoft.Maui.DeviceStandIn.Outbox);

    /// <summary>
    /// Opens the details of the hunt that the Home screen lists under this name.
    /// </summary>
    private static void ToDetails()
    {
        ToHome();
        Tap("Kalahari Plains Game Safari");
        Assert.Contains("== HuntDetailsActivity", Screen);
    }

    [Fact]
    public void J10_HomeShowsTheCarouselsAndOpensTheirItems()
    {
        ToHome();
        // Each carousel's title and a sample item must be on the Home screen at the same time.
        foreach (var text in new[] { "\"Top offers\"", "\"New hunts\"", "\"Testimonials\"", "\"Cancellation and discounts\"", "Kalahari kudu at dawn", "Hunt of a lifetime" })
            Assert.Contains(text, Screen);
        Tap("All videos");
        Assert.Contains("== VideosActivity", Screen);
        Back();
        Tap("Hunt of a lifetime");
        Assert.Contains("== HuntDetailsActivity", Screen);
        Assert.Contains("\"Kalahari Plains Game Safari\"", Screen);
        Back();
        // Hunts nearby opens the Hunts tab showing all five hunts.
        Tap("Hunts nearby");
        Assert.Contains("fragment SearchHuntsFragment", Screen);
        Assert.Contains("\"5 hunts\"", Screen);
    }

    [Fact]
    public void J11_QuickSearchFindsADestinationAndOpensItsHunts()
    {
        ToHome();
        Tap("homeSearchButton");
        Assert.Contains("== SearchActivity", Screen);
        // The destination list filters as text is typed, and nam is expected to find Namibia at
        // index 0.
        Type("Search", "nam");
        Assert.Contains("[0] Namibia", Screen);
        // Item taps entry 0 of the list named -. This opens the hunt list narrowed to that
        // destination, so hunts elsewhere, such as Lapland, drop out.
        Item("-", 0);
        Assert.Contains("\"3 hunts\"", Screen);
        Assert.DoesNotContain("Lapland Moose Hunt", Screen);
    }

    [Fact]
    public void J11_QuickSearchShowsNothingFoundForUnknownOrEmptyText()
    {
        ToHome();
        Tap("homeSearchButton");
        // Before anything is typed, the empty state shows, just as it does for text that matches
        // nothing.
        Assert.Contains("\"Nothing found\"", Screen);
        Type("Search", "zzz");
        Assert.Contains("\"Nothing found\"", Screen);
        Assert.Contains("[0 items]", Screen);
    }

    [Fact]
    public void J12_HuntsTabListsTheHuntsAndOpensOne()
    {
        ToHome();
        Tap("Hunts");
        Assert.Contains("\"5 hunts\"", Screen);
        Assert.Contains("fragment_recyclerview MvxRecyclerView [5 items]", Screen);
        // Index 2 in the default order is the Lapland hunt.
        Item("fragment_recyclerview", 2);
        Assert.Contains("== HuntDetailsActivity", Screen);
        Assert.Contains("\"Lapland Moose Hunt\"", Screen);
    }

    [Fact]
    public void J12_NoMatchesShowNoHuntsAndOfferASubscription()
    {
        ToHome();
        Tap("Hunts");
        Tap("Where to?");
        Type("speciesEditText", "Leopard");
        Type("destinationsEditText", "Sweden");
        Type("Min price", "1");
        Tap("Close (no matches)");
        Assert.Contains("\"No hunts\"", Screen);
        // The header repeats the criteria, destination first and species second.
        Assert.Contains("\"Sweden • Leopard\"", Screen);
        Assert.Contains("empty_button Button \"Subscribe to your search creteria\"", Screen);
    }

    [Fact]
    public void J13_SortsTheHuntsByNameAndCancellingChangesNothing()
    {
        ToHome();
        Tap("Hunts");
        Tap("Popular");
        Assert.Contains("\"Sort by\"", Screen);
        Tap("Name in descending order");
        Tap("Select");
        Assert.Contains("\"Name in descending order\"", Screen);
        // Sorting by name in descending order puts Leopard first and Driven Boar last, at index 4
        // of the five.
        Assert.Contains("[0] Leopard Hunt", Screen);
        Assert.Contains("[4] Driven Boar Hunt", Screen);
        Tap("Name in descending order");
        Tap("Date");
        // Picking Date and then Cancel leaves the earlier sort in place.
        Tap("Cancel");
        Assert.Contains("\"Name in descending order\"", Screen);
        Assert.Contains("[0] Leopard Hunt", Screen);
    }

    [Fact]
    public void J14_FiltersBySpeciesAndDestination()
    {
        ToHome();
        Tap("Hunts");
        Tap("Where to?");
        Assert.Contains("== SearchFilterActivity", Screen);
        Assert.Contains("\"Show 5 hunts\"", Screen);
        Type("speciesEditText", "Kudu");
        Type("destinationsEditText", "Namibia");
        Type("Min price", "1");
        Assert.Contains("tagTextView TextView \"Kudu\"", Screen);
        // The count on the button follows each typed criterion before the filter is applied.
        Assert.Contains("\"Show 2 hunts\"", Screen);
        Tap("Show 2 hunts");
        Assert.Contains("\"2 hunts\"", Screen);
        Assert.Contains("\"Namibia • Kudu\"", Screen);
        Assert.DoesNotContain("Leopard Hunt", Screen);
    }

    [Fact]
    public void J14_GroupFilterNarrowsTheCountAndResetClearsIt()
    {
        ToHome();
        Tap("Hunts");
        Tap("Where to?");
        // Counts start at 0 and cannot go below it.
        Assert.Contains("- Button \"-\" [disabled]", Screen);
        Tap("Languages");
        Assert.Contains("== SearchFilterGroupActivity", Screen);
        // German alone narrows the five hunts to two.
        Tap("German");
        Tap("Done");
        Assert.Contains("\"Show 2 hunts\"", Screen);
        // Reset clears the group choice, and the count goes back to five.
        Tap("Reset");
        Assert.Contains("\"Show 5 hunts\"", Screen);
    }

    [Fact]
    public void J14_FromDateIsNoEarlierThanTodayAndNoLaterThanTo()
    {
        ToHome();
        Tap("Hunts");
        Tap("Where to?");
        Tap("dateFromText");
        Type("Date", "2020-01-01");
        Tap("OK");
        // A past date is replaced by today. The label shows the date with its time, formatted in
        // the invariant culture.
        Assert.Contains($"dateFromText TextView \"{DateTime.Today.ToString(CultureInfo.InvariantCulture)}\"", Screen);
        var to = DateTime.Today.AddDays(30);
        Tap("dateToText");
        Type("Date", to.ToString("yyyy-MM-dd"));
        Tap("OK");
        Tap("dateFromText");
        // A from date ten days after the to date is clamped to the to date, so both labels show
        // the same date.
        Type("Date", to.AddDays(10).ToString("yyyy-MM-dd"));
        Tap("OK");
        Assert.Contains($"dateFromText TextView \"{to.ToString(CultureInfo.InvariantCulture)}\"", Screen);
        Assert.Contains($"dateToText TextView \"{to.ToString(CultureInfo.InvariantCulture)}\"", Screen);
    }

    [Fact]
    public void J15_MapShowsMarkersAndOpensATerritory()
    {
        ToHome();
        Tap("Hunts");
        Tap("Map");
        Assert.Contains("map marker [2]", Screen);
        // Tapping marker 0 opens its territory summary with the number of trips there.
        Item("map", 0);
        Assert.Contains("\"Show 2 trips on territory\"", Screen);
        Tap("Show 2 trips on territory");
        Assert.Contains("== TerritoryDetailsActivity", Screen);
        Assert.Contains("[1] Kalahari Plains Game Safari", Screen);
        Assert.Contains("[2] Kudu Trophy Package", Screen);
    }

    [Fact]
    public void J16_FavoritesAndUnfavoritesAHuntFromTheList()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Hunts");
        // The first heart in the list belongs to the Kalahari hunt, as the Favorites list then
        // shows.
        Tap("favoriteButton");
        Tap("Profile");
        Assert.Contains("Favorites | 1", Screen);
        Tap("Favorites");
        Assert.Contains("Kalahari Plains Game Safari", Screen);
        Back();
        Tap("Hunts");
        // Tapping the same heart again removes the favorite, so the count of 1 disappears from
        // Profile.
        Tap("favoriteButton");
        Tap("Profile");
        Assert.DoesNotContain("Favorites | 1", Screen);
    }

    [Fact]
    public void J17_GalleryShowsTheHuntsMediaSharesAndFollowsATag()
    {
        ToHome();
        Tap("Hunts");
        Tap("huntMediaImage");
        Assert.Contains("== MediaGalleryActivity", Screen);
        // The gallery opens on the first of seven media items.
        Assert.Contains("\"1 of 7\"", Screen);
        Tap("Share");
        // Sharing puts the item's title and its video link into the Outbox.
        Assert.Contains("Share: Kalahari kudu at dawn | https://vimeo.com/", Outbox);
        Tap("Kalahari Safaris");
        Assert.Contains("== OutfitterDetailsActivity", Screen);
        // The tag closed the gallery first.
        Back();
        Assert.Contains("fragment SearchHuntsFragment", Screen);
    }

    [Fact]
    public void J18_HuntDetailsShowTheLoadedHunt()
    {
        ToDetails();
        foreach (var text in new[] { "\"Kalahari Safaris\"", "\"Classic walk-and-stalk plains game hunt.\"", "\"Deposit is not refundable.\"",
                     "map marker [0] Kalahari Plains Game Safari", "\"More hunts from this outfitter\"", "\"Calculate price\"" })
            Assert.Contains(text, Screen);
        // image1 opens the same gallery as the media image in the list.
        Tap("image1");
        Assert.Contains("== MediaGalleryActivity", Screen);
    }

    [Fact]
    public void J19_FavoritesFromDetailsAsAHunter()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        // LogIn leaves the Profile tab open, so Home is tapped before the hunt is opened.
        Tap("Home");
        Tap("Kalahari Plains Game Safari");
        Tap("Favorite");
        Back();
        Tap("Profile");
        Assert.Contains("Favorites | 1", Screen);
        Tap("Home");
        Tap("Kalahari Plains Game Safari");
        // The second tap on the details heart undoes the first.
        Tap("Favorite");
        Back();
        Tap("Profile");
        Assert.DoesNotContain("Favorites | 1", Screen);
    }

    [Fact]
    public void LoggedOut_ProfileAskAndDetailsHeartOpenLoginAndTheServerRefusesTheListHeart()
    {
        ToHome();
        Tap("homeProfileImage");
        Assert.Contains("== LoginActivity", Screen);
        Back();
        Tap("Kalahari Plains Game Safari");
        // Logged out, the details heart and Ask a question open login instead of calling the
        // server.
        Tap("Favorite");
        Assert.Contains("== LoginActivity", Screen);
        Back();
        Tap("Ask a question");
        Assert.Contains("== LoginActivity", Screen);
        Back();
        Back();
        Tap("Hunts");
        // The heart in the list does call the server, and the server's refusal is shown.
        Tap("favoriteButton");
        Assert.Contains("Authorization has been denied for this request.", Screen);
    }

    [Fact]
    public void J19_FavoriteFromDetailsIsOnlyForHunters()
    {
        ToHome();
        LogIn("outfitter@example.com", "Outfitter1");
        Tap("Home");
        Tap("Kalahari Plains Game Safari");
        Tap("Favorite");
        // An outfitter account gets a message instead of a favorite.
        Assert.Contains("Sorry, option is available only for hunters", Screen);
    }

    [Fact]
    public void J20_SharesTheHuntsWebLink()
    {
        ToDetails();
        Tap("Share");
        // The link uses the local test server's address. The last Outbox entry ends with the
        // hunt's path, id 1.
        Assert.Contains("Share: Kalahari Plains Game Safari | http://127.0.0.1:", Outbox);
        Assert.EndsWith("/hunts/1", Microsoft.Maui.DeviceStandIn.Outbox[^1]);
    }

    [Fact]
    public void J21_ReadsTheHuntsReviews()
    {
        ToDetails();
        // The count over the hunt's reviews is of this hunt's reviews: one, as listed under it.
        Assert.Contains("reviewsTitle TextView \"1 review\"", Screen);
        Tap("reviewsTitle");
        Assert.Contains("== HuntReviewsActivity", Screen);
        Assert.Contains("John Walker | United States | 4.8", Screen);
        Assert.Contains("Hunt of a lifetime", Screen);
        // first_photo opens the review's only photo.
        Tap("first_photo");
        Assert.Contains("== MediaGalleryActivity", Screen);
        Assert.Contains("\"1 of 1\"", Screen);
    }

    [Fact]
    public void J22_OutfitterPageShowsItsProfileRatingReviewsAndHunts()
    {
        ToDetails();
        Tap("Kalahari Safaris");
        Assert.Contains("== OutfitterDetailsActivity", Screen);
        // On this page, the markers show coordinates, and the reviews show their count of 2.
        foreach (var text in new[] { "PH Pieter Botha", "Reviews (2)", "Value for money", "Top hunts", "Leopard Hunt", "map marker [0] -22.56, 19", "map marker [1] -19.3, 15.9" })
            Assert.Contains(text, Screen);
        Tap("Leopard Hunt");
        // Tapping a top hunt opens its details, and Back returns to the outfitter page.
        Assert.Contains("\"Baited leopard hunt, premium concession.\"", Screen);
        Back();
        Assert.Contains("== OutfitterDetailsActivity", Screen);
    }

    [Fact]
    public void J23_ReadsTheOutfittersReviews()
    {
        ToDetails();
        Tap("Kalahari Safaris");
        Tap("Show all reviews");
        Assert.Contains("== OutfitterReviewsActivity", Screen);
        // John Walker's review is expected before Anna Berg's.
        Assert.Contains("[0] John Walker", Screen);
        Assert.Contains("[1] Anna Berg", Screen);
    }

    [Fact]
    public void J24_CalculatesThePriceForDatesAndSpecies()
    {
        ToDetails();
        Tap("Calculate price");
        Assert.Contains("== HuntPriceCalculatorActivity", Screen);
        // The price is shown as two lines, with the line break escaped inside the quoted text.
        Assert.Contains("\"$2,225\\n$2,450\"", Screen);
        Tap("arrivalDate");
        Type("Date", "2027-05-10");
        Tap("OK");
        // The departure follows to the minimum of 5 days.
        Assert.Contains("05/10/2027 00:00:00 | 05/14/2027 00:00:00", Screen);
        // + adds one Kudu, which raises both prices by $1,800: $2,225 becomes $4,025 and $2,450
        // becomes $4,250.
        Tap("+");
        Assert.Contains("Kudu | - | 1 | +", Screen);
        Assert.Contains("\"$4,025\\n$4,250\"", Screen);
        // A second species adds its trophy fee (Oryx, $1,100).
        Item("priceContent", 5, "+");
        Assert.Contains("Oryx | - | 1 | +", Screen);
        Assert.Contains("\"$5,125\\n$5,350\"", Screen);
    }

    [Fact]
    public void J24_ArrivalIsKeptWithinTheHuntPeriod()
    {
        ToDetails();
        Tap("Calculate price");
        Tap("arrivalDate");
        // The picker allows no date later than the period's end minus the minimum stay (2029-11-30, 5 days).
        Type("Date", "2030-06-01");
        Tap("OK");
        Assert.Contains("11/26/2029 00:00:00 | 11/30/2029 00:00:00", Screen);
    }
}
