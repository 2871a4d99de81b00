/*
 * Checks rules that run in-process, with neither server nor device: when saved tokens can be
 * refreshed, how a paged response becomes a page with first/last flags and mapped items, what text
 * a chat search matches, how a navigation mode travels in a view model request, and when a hunt
 * item shows the predator-and-small-game feature. Each test builds its own objects, so they share
 * no state.
 */
using MvvmCross.ViewModels;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using Xunit;

namespace Selrerix.Tests;

/// <summary>
/// Rules of 004 that sign-in, lists and chats rest on.
/// </summary>
public class CoreRulesTests
{
    [Fact]
    public void Tokens_AreRefreshableOnlyWithBothTokensAndALiveRefreshToken()
    {
        // Both tokens present with the refresh expiry a day ahead is refreshable; each of the next
        // two steps breaks one condition: an expired refresh token, then a blank access token next
        // to a live refresh token.
        var tokens = new JwtTokens { AccessToken = "a", RefreshToken = "r", RefreshTokenExpiresOn = DateTime.UtcNow.AddDays(1) };
        Assert.True(tokens.IsRefreshable);

        tokens.RefreshTokenExpiresOn = DateTime.UtcNow.AddMinutes(-1);
        Assert.False(tokens.IsRefreshable);

        tokens.RefreshTokenExpiresOn = DateTime.UtcNow.AddDays(1);
        tokens.AccessToken = "";
        Assert.False(tokens.IsRefreshable);
    }

    [Fact]
    public void PagedList_KnowsItsLastPageAndMapsItems()
    {
        // PageIndex 2 with a TotalCount of 20 at 10 per page is the second of two pages, so it is
        // last and not first; each int also goes through the mapper, so 1 becomes "#1".
        var page = PageCollectionResponse<string>.FromPagedResponse(
            new PagedResponse<int> { Items = new List<int> { 1, 2 }, PageIndex = 2, PageSize = 10, TotalCount = 20 },
            i => $"#{i}");

        Assert.True(page.IsLastPage);
        Assert.False(page.IsFirstPage);
        Assert.Equal(new[] { "#1", "#2" }, page.Items);
    }

    [Fact]
    public void ChatFilter_MatchesTitleOrLastRealMessageIgnoringCase()
    {
        var chat = new Chat
        {
            Title = "Elk hunt in Montana",
            Messages = new List<ChatMessage>
            {
                new() { Text = "Are the dates free?", SendTime = DateTime.UtcNow.AddHours(-1) },
                new() { Text = "system note", SendTime = DateTime.UtcNow, IsSystemMessage = true }
            }
        };

        // "MONTANA" matches the title regardless of case and "dates" matches the older user
        // message; "system" appears only in the newer system message, which is ignored; a
        // whitespace-only filter matches.
        Assert.True(chat.MatchesFilter("MONTANA"));
        Assert.True(chat.MatchesFilter("dates"));
        Assert.False(chat.MatchesFilter("system"));
        Assert.True(chat.MatchesFilter("  "));
    }

    [Fact]
    public void NavigationMode_TravelsInThePresentationBundleToThePresenter()
    {
        // ChildPresentaion carries the Child mode in the request's presentation values; the final
        // check shows that a request built without them reports no mode.
        var request = new MvxViewModelRequest(typeof(SearchHuntsViewModel), null, PresentationHelper.ChildPresentaion);

        Assert.True(request.ContainsNavigationMode(PresentationNavigationMode.Child));
        Assert.False(request.ContainsNavigationMode(PresentationNavigationMode.PushNotification));
        Assert.True(request.ContainsNavigationMode(out PresentationNavigationMode? mode));
        Assert.Equal(PresentationNavigationMode.Child, mode);
        Assert.False(new MvxViewModelRequest(typeof(SearchHuntsViewModel)).ContainsNavigationMode(out _));
    }

    [Fact]
    public void HuntFeatures_PredatorAndSmallGameNeedBothOfTheirClasses()
    {
        HuntFeature[] Features(GameClassification game)
        {
            // An empty species list and null for the other arguments are enough to build the item;
            // all seven feature slots are gathered, so the checks do not depend on which slot
            // holds the flag.
            var item = new HuntItemViewModel(new HuntSearchResult { GameClassification = game, Species = new List<string>() }, false, null, null);
            return new[] { item.Feature1, item.Feature2, item.Feature3, item.Feature4, item.Feature5, item.Feature6, item.Feature7 };
        }

        // The feature needs both Predators and SmallGame: other classes, or Predators alone, leave
        // it out.
        Assert.Contains(HuntFeature.PredatorAndSmallGames, Features(GameClassification.Predators | GameClassification.SmallGame));
        Assert.DoesNotContain(HuntFeature.PredatorAndSmallGames, Features(GameClassification.WingShooting | GameClassification.PlainsGame));
        Assert.DoesNotContain(HuntFeature.PredatorAndSmallGames, Features(GameClassification.Predators));
    }
}
