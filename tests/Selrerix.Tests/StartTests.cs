// Issue 11: the app starts as the Device starts it, shows the Home tab filled from the server, and each tab shows its screen.
using Xunit;
using Xunit.Abstractions;

namespace Selrerix.Tests;

public sealed class StartTests(ServerFixture server, ITestOutputHelper output) : AppTest(server)
{
    [Fact]
    public void StartsOnHomeFilledFromServerAndShowsEachTab()
    {
        // A first start asks for the theme over the login prompt.
        Assert.Contains("\"Application theme\"", Screen);
        Assert.Contains("== LoginActivity (LoginViewModel)", Screen);
        ToHome();
        var home = Screen;
        output.WriteLine(home);
        Assert.Contains("== MainActivity (MainViewModel)", home);
        foreach (var hunt in new[] { "Kalahari Plains Game Safari", "Kudu Trophy Package", "Lapland Moose Hunt", "Driven Boar Hunt" })
            Assert.Contains(hunt, home);

        foreach (var (tab, screen) in new[]
                 {
                     ("Hunts", "SearchHuntsFragment (SearchHuntsViewModel)"), ("Chat", "ChatsListFragment (ChatsListViewModel)"),
                     ("Bookings", "HunterBookingsFragment (HunterBookingsViewModel)"), ("Profile", "ProfileFragment (ProfileViewModel)"),
                     ("Home", "HomeFragment (HomeViewModel)")
                 })
        {
            Tap(tab);
            Assert.Contains($"fragment {screen}", Screen);
        }
    }

    [Fact]
    public void LogsInThroughTheProfileTab()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Assert.Contains("\"John Walker\"", Screen);
    }
}
