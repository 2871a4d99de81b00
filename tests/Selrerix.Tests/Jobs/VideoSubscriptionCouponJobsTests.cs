// Jobs J50-J60: videos and their filters, hunt-alert subscriptions (also anonymous), coupons and gift cards, referral link, favorite hunts.
using Microsoft.Maui;
using Xunit;

namespace Selrerix.Tests.Jobs;

/// <summary>
/// Each test browses as a guest or logs in, then asserts on the screen dump. Browser and share
/// actions are checked through the device outbox. Tests that edit subscriptions first add their own
/// entry to anna's list so the seeded ones stay as they are.
/// </summary>
public sealed class VideoSubscriptionCouponJobsTests(ServerFixture server) : AppTest(server)
{
    /// <summary>Logs in and opens an entry of the Profile menu.</summary>
    private static void OpenProfileEntry(string email, string password, string entry)
    {
        ToHome();
        LogIn(email, password);
        // LogIn leaves the Profile tab open, so the entry can be tapped straight away.
        Tap(entry);
    }

    /// <summary>Subscriptions → New subscription: destination and species typed, then "Add subscription".</summary>
    private static void AddSubscription(string destination, string species)
    {
        Tap("New subscription");
        Type("destinationsEditText", destination);
        Type("speciesEditText", species);
        Tap("Add subscription");
        // Saving returns to the list, where the new row reads destination | species.
        Assert.Contains($"{destination} | {species}", Screen);
    }

    [Fact]
    public void J50_BrowsesVideosAndOpensOneInTheGallery()
    {
        ToHome();
        Tap("Videos");
        var videos = Screen;
        Assert.Contains("== VideosActivity (VideosViewModel)", videos);
        Assert.Contains("[3 items]", videos);
        Assert.Contains("Huntipedia: moose calling | Sweden | Moose", videos);

        // Index 1 opens the second of the three videos, so the gallery counter reads 2 of 3.
        Item("videosRecyclerView", 1);
        Assert.Contains("== MediaGalleryActivity (MediaGalleryViewModel)", Screen);
        Assert.Contains("\"2 of 3\"", Screen);
    }

    [Fact]
    public void J51_FiltersVideosByTypeAndDestination()
    {
        ToHome();
        Tap("Videos");
        Tap("Filters");
        Tap("Bush TV");
        Tap("Huntipedia");
        // After the two type taps, the button already counts 2 matching videos before anything is
        // applied.
        Assert.Contains("\"Show 2 videos\"", Screen);
        Type("destinationsEditText", "Sweden");
        // Species is cleared, leaving Sweden as the only place filter, which narrows the list to 1
        // video.
        Type("speciesEditText", "");
        Tap("Show 1 video");

        var videos = Screen;
        Assert.Contains("== VideosActivity (VideosViewModel)", videos);
        Assert.Contains("[1 items]", videos);
        Assert.Contains("Huntipedia: moose calling", videos);

        // Opening the videos again starts from the saved filter.
        Back();
        Tap("Videos");
        Assert.Contains("[1 items]", Screen);

        // The filter screen opens again with the saved filter; Reset goes back to every video.
        Tap("Filters");
        Assert.Contains("destinationsEditText MvxAutoCompleteTextView \"Sweden\"", Screen);
        Tap("Reset");
        Assert.Contains("\"Show 3 videos\"", Screen);
    }

    [Fact]
    public void VideoFilterWithoutMatchesShowsTheEmptyMessage()
    {
        ToHome();
        Tap("Videos");
        Tap("Filters");
        Tap("Reviews");
        // No video is of the Reviews type, so the button offers Close (no matches), and closing
        // shows the empty message.
        Tap("Close (no matches)");
        Assert.Contains("No videos found matching your search criterias", Screen);
    }

    [Fact]
    public void J52_ListsSubscriptionsAndOpensTheirHunts()
    {
        OpenProfileEntry("hunter@example.com", "Hunter123", "Subscriptions");
        Assert.Contains("Namibia | Kudu", Screen);

        // The first subscription (Namibia | Kudu) opens the hunt search with its filters. Exactly
        // two hunts match, and the Lapland hunt must be absent.
        Item("-", 0);
        var hunts = Screen;
        Assert.Contains("fragment SearchHuntsFragment (SearchHuntsViewModel)", hunts);
        Assert.Contains("\"2 hunts\"", hunts);
        Assert.Contains("Kudu Trophy Package", hunts);
        Assert.DoesNotContain("Lapland Moose Hunt", hunts);
        Back();

        Tap("About subscriptions");
        // About subscriptions opens its page in the browser, which the outbox records.
        Assert.Contains(DeviceStandIn.Outbox, e => e.StartsWith("Browser: ") && e.EndsWith("/Hunting-Trips-Subscriptions"));
    }

    [Fact]
    public void J53_CreatesASubscriptionFromFilters()
    {
        OpenProfileEntry("anna@example.com", "Anna1234", "Subscriptions");
        Tap("New subscription");
        // Only the main filters show until the toggle opens the others.
        Assert.DoesNotContain("Hunting methods", Screen);
        // Show more filters reveals Hunting methods. Back then leaves the form without saving,
        // before AddSubscription opens a new one.
        Tap("Show more filters");
        Assert.Contains("\"Hunting methods\"", Screen);
        Tap("Hide filters");
        Back();

        AddSubscription("Sweden", "Moose");
        Assert.Contains("== SubscriptionsActivity (SubscriptionsViewModel)", Screen);
    }

    [Fact]
    public void J54_EditsASubscription()
    {
        OpenProfileEntry("anna@example.com", "Anna1234", "Subscriptions");
        // The test adds its own subscription so that the first options button belongs to it.
        AddSubscription("Namibia", "Oryx");

        // The newest subscription comes first.
        Tap("optionsButton");
        Assert.Contains("\"Choose action\"", Screen);
        Tap("Edit subscription");
        // The edit form starts with Oryx as a tag. Typing Kudu adds a second species, which the
        // list joins with a slash.
        Assert.Contains("tagTextView TextView \"Oryx\"", Screen);
        Type("speciesEditText", "Kudu");
        Tap("Save changes");

        Assert.Contains("Namibia | Oryx / Kudu", Screen);
    }

    [Fact]
    public void J55_DeletesASubscriptionAfterConfirming()
    {
        OpenProfileEntry("anna@example.com", "Anna1234", "Subscriptions");
        AddSubscription("Sweden", "Wild boar");

        // Cancel keeps it.
        Tap("optionsButton");
        Tap("Delete subscription");
        Assert.Contains("\"Do you really want to proceed?\"", Screen);
        // Cancel on the confirmation keeps the row, and only Yes, delete removes it.
        Tap("Cancel");
        Assert.Contains("Sweden | Wild boar", Screen);

        Tap("optionsButton");
        Tap("Delete subscription");
        Tap("Yes, delete");
        Assert.DoesNotContain("Sweden | Wild boar", Screen);
    }

    [Fact]
    public void J56_SubscribesToAnEmptySearchWithoutLoggingIn()
    {
        ToHome();
        Tap("Hunts");
        Tap("Where to?");
        Type("destinationsEditText", "Sweden");
        Type("speciesEditText", "Leopard");
        Type("destinationsEditText", "Sweden");
        // No hunt in Sweden offers Leopard, so the filter closes to the No hunts state.
        Tap("Close (no matches)");
        Assert.Contains("\"No hunts\"", Screen);

        Tap("Subscribe to your search creteria");
        var subscribe = Screen;
        Assert.Contains("== SubscribeActivity (SubscribeViewModel)", subscribe);
        Assert.Contains("filterText TextView \"Sweden\"", subscribe);
        Assert.Contains("filterText TextView \"Leopard\"", subscribe);
        Type("Name", "Bob Hunter");
        Type("Email", "bob@example.com");
        // No login is needed, because the name and email identify the subscriber.
        Tap("Subscribe");
        Assert.Contains("\"Success\" \"You are subscribed, all your subscriptions can be found on Subscriptions page.\"", Screen);

        Tap("Close");
        Assert.Contains("fragment SearchHuntsFragment (SearchHuntsViewModel)", Screen);
    }

    [Fact]
    public void SubscribingToASearchWithoutFiltersIsRefused()
    {
        ToHome();
        Tap("Hunts");
        Tap("Subscribe to this search");
        Type("Name", "Bob Hunter");
        Type("Email", "bob@example.com");
        // With no filters set, the subscription is refused with an error and no Success dialog.
        Tap("Subscribe");
        var screen = Screen;
        Assert.Contains("the search filter is empty", screen);
        Assert.DoesNotContain("\"Success\"", screen);
    }

    [Fact]
    public void J57_ShowsCouponsAndGiftCards()
    {
        OpenProfileEntry("hunter@example.com", "Hunter123", "Coupons");
        var rewards = Screen;
        Assert.Contains("== CouponsActivity (CouponsViewModel)", rewards);
        // These rows come from the seeded hunter's coupon and two gift cards, including one with
        // $50 already used.
        Assert.Contains("10% | This coupon expires on 31 Dec 2028", rewards);
        Assert.Contains("Gift cards | GC2 | $200 | $0 used", rewards);
        Assert.Contains("GC3 | $150 | $50 used", rewards);

        Tap("Find a hunt");
        Assert.Contains("fragment SearchHuntsFragment (SearchHuntsViewModel)", Screen);
    }

    [Fact]
    public void CouponsOfAHunterWithoutAnyShowTheEmptyState()
    {
        // The developer account has no coupons or gift cards, so the empty state shows.
        OpenProfileEntry("developer@hunting-app.example", "Developer1", "Coupons");
        Assert.Contains("You have no coupons or gift cards", Screen);
    }

    [Fact]
    public void J58_CombinesGiftCardsIntoOne()
    {
        OpenProfileEntry("anna@example.com", "Anna1234", "Coupons");
        var before = Screen;
        Assert.Contains("$75", before);
        Assert.Contains("$25", before);

        Tap("Combine gift cards");
        var after = Screen;
        // Anna's $75 and $25 cards merge into one $100 card with a new number, hence the GC\d+
        // pattern.
        Assert.Matches(@"Gift cards \| GC\d+ \| \$100 \| \$0 used", after);
        // With a single gift card left there is nothing to combine.
        Assert.DoesNotContain("Combine gift cards", after);
    }

    [Fact]
    public void J59_SharesTheReferralLink()
    {
        OpenProfileEntry("hunter@example.com", "Hunter123", "Coupons");
        Tap("Share referral link");
        // Sharing puts the referral link, an /invite/ address, into the outbox.
        Assert.Contains(DeviceStandIn.Outbox, e => e.StartsWith("Share: Share your link | ") && e.Contains("/invite/"));
    }

    [Fact]
    public void J60_AddsViewsAndRemovesFavoriteHunts()
    {
        OpenProfileEntry("developer@hunting-app.example", "Developer1", "Favorites");
        Assert.Contains("No favorite hunts yet", Screen);
        Back();

        Tap("Hunts");
        // Index 2 opens the third hunt in the list, which the Favorites check expects to be
        // Lapland Moose Hunt.
        Item("fragment_recyclerview", 2);
        Assert.Contains("== HuntDetailsActivity", Screen);
        Tap("Favorite");
        Back();
        Tap("Profile");
        Tap("Favorites");
        Assert.Contains("Lapland Moose Hunt", Screen);

        // Unfavoriting from the list removes the hunt at once, so the developer account ends with
        // no favorites, as it started.
        Tap("favoriteButton");
        Assert.DoesNotContain("Lapland Moose Hunt", Screen);
        Assert.Contains("No favorite hunts yet", Screen);
    }

    [Fact]
    public void HunterOnlyEntriesAreNotInAnOutfittersProfile()
    {
        ToHome();
        LogIn("outfitter@example.com", "Outfitter1");
        Tap("Profile");
        var profile = Screen;
        // The outfitter's profile shows Finance and none of the three hunter entries.
        Assert.Contains("Finance", profile);
        foreach (var entry in new[] { "Subscriptions", "Coupons", "Favorites" })
            Assert.DoesNotContain(entry, profile);
    }
}
