// Jobs J61-J79: the profile tab, settings (profile, email, password, notifications, currency, theme, biometrics, about, privacy),
// feedback and update prompts, the developer screens, and opening what a push notification refers to.
using System.Net.Http.Headers;
using System.Text;
using Android.App;
using DeviceHost;
using Newtonsoft.Json.Linq;
using Selrerix.Hunt.Domain.MobileApp;
using Xunit;

namespace Selrerix.Tests.Jobs;

/// <summary>
/// Each test drives the app through the AppTest helpers and reads the result from the Screen dump.
/// Where the result is kept on the server, AsUser checks it by signing in over the HTTP API of the
/// shared ServerFixture. Tests that change an account's server data register a fresh user with
/// NewUser. J66 and J73 change shared server state and put it back in a finally block.
/// </summary>
public sealed class ProfileSettingsJobsTests(ServerFixture server) : AppTest(server)
{
    /// <summary>
    /// The seeded hunter's login. Tests use it when they only read its data, when the server
    /// refuses the change, or when the change stays on the device.
    /// </summary>
    const string Hunter = "hunter@example.com", HunterPassword = "Hunter123";

    [Fact]
    public void J61_ProfileTabShowsTheMenuForTheLoginState()
    {
        ToHome();
        Tap("Profile");
        var guest = Screen;
        Assert.Contains("Button \"Log in\"", guest);
        Assert.Contains("[0] Settings", guest);
        Assert.Contains("[1] Developer", guest);
        Assert.Contains("\"Test v1.0.1\"", guest);

        // After login the menu grows and the hunter entries come first. Settings moves from index
        // 0 to index 3, and the Coupons row carries a count, 3 for the seeded hunter.
        LogIn(Hunter, HunterPassword);
        var hunter = Screen;
        Assert.DoesNotContain("\"Log in\"", hunter);
        Assert.Contains("\"John Walker\"", hunter);
        Assert.Contains("[0] Coupons | 3", hunter);
        Assert.Contains("[3] Settings", hunter);
        Tap("Coupons");
        Assert.Contains("(CouponsViewModel)", Screen);
    }

    [Fact]
    public void J62_EditsTheProfileAndPhoto()
    {
        // A fresh account, so the new name, phone and photo never show up in other tests that use
        // the seeded hunter.
        var (email, password) = NewUser();
        ToHome();
        LogIn(email, password);
        Tap("Settings");
        // The settings list shows the account's name as a row. NewUser registers every account as
        // Jo Tester, so tapping that name opens the profile editor.
        Tap("Jo Tester");
        Assert.Contains("EditProfileActivity", Screen);
        Type("First name", "Johnny");
        Type("Phone", "+1 555 0199");
        var photo = Path.Combine(Device.DataDir, "moose.jpg");
        // A few bytes are enough, because the test only checks that the upload ends up as a file
        // URL on the server.
        File.WriteAllBytes(photo, [0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10]);
        Microsoft.Maui.Media.MediaPicker.NextPhotos.Enqueue(photo); // the picture the user picks in the gallery
        Tap("avatar");
        Tap("Open gallery");
        Tap("menu_save_edit_profile_action");

        Assert.Contains("\"Johnny Tester\"", Screen);
        // The phone and photo are read back from the server, which proves that the save reached it
        // and was not only shown locally.
        var profile = AsUser(email, password, "/Hunter");
        Assert.Equal("+1 555 0199", (string)profile["Phone"]);
        Assert.Contains("/files/", (string)profile["PhotoUrl"]);
    }

    [Fact]
    public void J63_ChangesTheEmailWithTheEmailedCode()
    {
        var (email, password) = NewUser();
        // Prefixing a unique address keeps the new one unique as well.
        var newEmail = "new-" + email;
        ToHome();
        LogIn(email, password);
        Tap("Settings");
        Tap("Change email");
        Assert.Contains($"\"{email}\"", Screen);
        // An address without a domain is rejected with an error dialog, and the dialog must be
        // closed before typing again.
        Type("email", "bad@");
        Tap("Continue");
        Assert.Contains("\"Please check your new email address\"", Screen);
        Tap("close");

        Type("email", newEmail);
        Tap("Continue");
        // Pin fetches the newest code the server issued for the new address with purpose
        // ChangeEmail, which is the code the user would receive at that address.
        Type("pincode_view", Pin(newEmail, "ChangeEmail"));
        Assert.Contains("You have successfully changed your email", Screen);
        Tap("Go back to settings");
        // Changing the email signs the user out, so the Profile tab is back to its Log in button.
        Assert.Contains("Button \"Log in\"", Screen);
        // Signing in over the API with the new address and the unchanged password proves the
        // server moved the account.
        Assert.Equal(newEmail, (string)AsUser(newEmail, password, "/Account")["Email"]);
    }

    [Fact]
    public void J64_ChangesThePasswordOnceAllThreeFieldsAgree()
    {
        var (email, password) = NewUser();
        ToHome();
        LogIn(email, password);
        Tap("Settings");
        Tap("Change password");
        Type("Current password", password);
        Type("New password", "Changed99");
        // The confirmation field is still empty, so the app shows the fill-in error instead of
        // reporting a change.
        Tap("Change password");
        Assert.Contains("\"Please make sure that all fields are filled in correctly and try again\"", Screen);
        Tap("close");

        Type("Confirm new password", "Changed99");
        Tap("Change password");
        Assert.Contains("\"You have successfully changed your password.\"", Screen);
        Tap("Go back to settings");
        // A successful password change ends on the login screen. The API login with Changed99 then
        // proves the server stored the new password.
        Assert.Contains("== LoginActivity", Screen);
        Assert.Equal(email, (string)AsUser(email, "Changed99", "/Account")["Email"]);
    }

    [Fact]
    public void AWrongCurrentPasswordIsRefusedByTheServer()
    {
        ToHome();
        LogIn(Hunter, HunterPassword);
        Tap("Settings");
        Tap("Change password");
        Type("Current password", "Wrong999");
        Type("New password", "Changed99");
        Type("Confirm new password", "Changed99");
        Tap("Change password");
        Assert.Contains("\"CurrentPassword: incorrect password\"", Screen);
        Assert.Contains("== ChangePasswordActivity", Screen);
    }

    [Fact]
    public void J65_SetsUpAPasswordForASocialAccount()
    {
        var email = $"social-{Guid.NewGuid():N}"[..15] + "@example.com";
        // The Google sign-in uses this value as its token. The final API check logs in with the
        // same email, which ties the created account to it.
        Device.GoogleIdToken = email;
        ToHome();
        Tap("Profile");
        Tap("Log in");
        Tap("Continue with Google");
        Tap("Profile");
        Tap("Settings");
        // An account created through Google has no password. Settings therefore offers Setup
        // password, which asks only for the new password, instead of Change password.
        Assert.DoesNotContain("Change password", Screen);
        Tap("Setup password");
        Type("New password", "Social123");
        Tap("Continue");
        Assert.Contains("\"You have successfully changed your password.\"", Screen);
        Assert.Equal(email, (string)AsUser(email, "Social123", "/Account")["Email"]);
    }

    [Fact]
    public void J66_OutfitterSwitchesANotificationPreference()
    {
        // The outfitter is shared seed data. Its preferences are read first so that the finally
        // block can PUT them back whatever the assertions do.
        var before = AsUser("outfitter@example.com", "Outfitter1", "/Outfitter/Notification-Preferences");
        try
        {
            ToHome();
            LogIn("outfitter@example.com", "Outfitter1");
            Tap("Settings");
            Tap("Manage notifications");
            Assert.Contains("[4] Booking updates", Screen);
            Tap("Push"); // the calendar reminders' push switch
            Tap("menu_save_manage_notification_action");
            Assert.Contains("== SettingsActivity", Screen);
            var after = AsUser("outfitter@example.com", "Outfitter1", "/Outfitter/Notification-Preferences");
            // Only the tapped calendar switch must flip, and BookingEmails must still be true
            // after the save.
            Assert.NotEqual((bool)before["CalendarPushNotifications"], (bool)after["CalendarPushNotifications"]);
            Assert.True((bool)after["BookingEmails"]);
        }
        finally { AsUser("outfitter@example.com", "Outfitter1", "/Outfitter/Notification-Preferences", HttpMethod.Put, before.ToString()); }
    }

    [Fact]
    public void J67_DisplayCurrencyRepricesHome()
    {
        ToHome();
        Tap("Profile");
        Tap("Settings");
        Tap("Currency");
        Tap("EUR");
        // Cancel must discard the EUR pick and keep USD. Only Select applies the choice.
        Tap("Cancel");
        Assert.Contains("[1] Currency | USD", Screen);
        Tap("Currency");
        Tap("EUR");
        Tap("Select");
        Assert.Contains("[1] Currency | EUR", Screen);
        Back();
        Tap("Home");
        // Going back to the Home tab shows its prices in the chosen currency.
        Assert.Contains("€1,450", Screen);
    }

    [Fact]
    public void J68_AppThemeFromTheFirstRunDialogAndSettings()
    {
        // There is no ToHome call here. The first start's theme dialog is still open, so the test
        // answers it directly, and Back leaves the login prompt behind it.
        Tap("Always dark mode");
        Back();
        Tap("Profile");
        Tap("Settings");
        Assert.Contains("[2] Theme | Dark", Screen);
        Tap("Theme");
        Tap("Light");
        Tap("Select");
        Assert.Contains("[2] Theme | Light", Screen);
    }

    [Fact]
    public void J69_BiometricLoginNeedsStoredCredentials()
    {
        // With biometrics available, the app offers biometric login right after a password login.
        Device.Biometrics = true;
        ToHome();
        LogIn(Hunter, HunterPassword);
        Assert.Contains("\"Do you want to use Biometric to authenticate with TorroTix?\"", Screen);
        Tap("Decline");
        Tap("Settings");
        Tap("Biometric");
        // Turning biometrics on from settings needs the credentials to be typed again. Cancel
        // leaves the switch unchecked.
        Assert.Contains("You have to pass log in with your email and password to enable Biometric", Screen);
        Tap("Cancel");
        Assert.Contains("[1] Biometric [unchecked]", Screen);

        // The second attempt continues through email, password and the Use prompt, and accepting
        // the prompt checks the switch.
        Tap("Biometric");
        Tap("Continue");
        Type("Email", Hunter);
        Type("passwordEditText", HunterPassword);
        Tap("Log in");
        Tap("Use");
        Assert.Contains("[1] Biometric [checked]", Screen);
    }

    [Fact]
    public void J70_AboutShowsTheVersion()
    {
        ToHome();
        Tap("Profile");
        Tap("Settings");
        Tap("About the app");
        Assert.Contains("\"Version 1.0 build 1 (Test)\"", Screen);
    }

    [Fact]
    public void J71_TermsAndPrivacyOpenInTheBrowser()
    {
        ToHome();
        Tap("Profile");
        Tap("Settings");
        Tap("Privacy");
        Tap("Terms of use");
        Tap("Privacy policy");
        var outbox = Microsoft.Maui.DeviceStandIn.Outbox;
        // Browser entries in the outbox carry the opened address, here the local test server's
        // terms page.
        Assert.Contains(outbox, e => e.StartsWith("Browser: http://127.0.0.1") && e.EndsWith("/TermsAndConditions"));
        Assert.Contains(outbox, e => e.EndsWith("/PrivacyPolicy"));
    }

    [Fact]
    public void J72_TenHuntDetailsAskForFeedbackAndTheAnswerIsSaved()
    {
        ToHome();
        // The feedback dialog must be absent before each of the ten visits to a hunt's details,
        // and present only after the tenth Back.
        for (var i = 0; i < 10; i++)
        {
            Assert.DoesNotContain("FeedbackDialogFragment", Screen);
            Tap("Driven Boar Hunt");
            Back();
        }
        Assert.Contains("-- dialog FeedbackDialogFragment", Screen);
        Tap("No");
        Assert.Contains("sent to another app: android.intent.action.VIEW https://play.google.com/store/apps/details", Screen);
        // Answering No opens the store listing and records Disliked on the server for this device,
        // which Review looks up by its android id.
        Assert.Equal(MobileAppReviewDecision.Disliked, Review()["Decision"].ToObject<MobileAppReviewDecision>());
    }

    [Fact]
    public void J73_UnsupportedVersionAsksToUpdateAndOutdatedWarns()
    {
        try
        {
            // Minimum and Latest are both 2.0, so the installed app is below the minimum and gets
            // the update dialog.
            Restart(minimum: "2.0", latest: "2.0");
            // The update dialog shows over the first start's login prompt, below the theme question.
            Assert.Contains("\"A new version of the app is available.\"", Screen);
            // The theme question is answered first so that the Update button beneath it can be
            // tapped.
            Tap("Use system settings");
            Tap("Update");
            Assert.Contains("https://play.google.com/store/apps/details", Screen);

            // With Minimum 0.0 and Latest 2.0 the app may still run, so only the outdated warning
            // appears and the update dialog does not.
            Restart(minimum: "0.0", latest: "2.0");
            Assert.DoesNotContain("A new version of the app is available.", Screen);
            Assert.Contains("Please update to the latest version, your app is outdated.", Screen);
        }
        finally { PostJson("/test/app-versions", "{\"Minimum\":\"0.0\",\"Latest\":\"0.0\"}"); }
    }

    [Fact]
    public void J74_DeveloperMenuSharesTheLogs()
    {
        ToHome();
        Tap("Profile");
        Tap("Developer");
        var menu = Screen;
        // The developer menu must list these six tools at exactly these indexes.
        foreach (var feature in new[] { "[0] Feedback", "[1] App update", "[2] Analytics", "[3] Biometrics", "[4] Notifications", "[5] Share logs" })
            Assert.Contains(feature, menu);
        Tap("Share logs");
        // Sharing logs puts a Share entry naming app_logs into the device outbox.
        Assert.Contains(Microsoft.Maui.DeviceStandIn.Outbox, e => e.StartsWith("Share: ") && e.Contains("app_logs"));
    }

    [Fact]
    public void J75_DeveloperForcesFeedbackAndResetsItsState()
    {
        ToHome();
        Tap("Profile");
        Tap("Developer");
        Tap("Feedback");
        Tap("Show feedback");
        Tap("Not now");
        Assert.DoesNotContain("FeedbackDialogFragment", Screen);
        // Dismissing with Not now closes the dialog and stores Ignored on the server for this
        // device.
        Assert.Equal(MobileAppReviewDecision.Ignored, Review()["Decision"].ToObject<MobileAppReviewDecision>());
        Tap("Reset feedback state");
        Assert.Contains("Feedback state reseted.", Screen);
    }

    [Fact]
    public void J76_DeveloperTogglesAnalytics()
    {
        ToHome();
        Tap("Profile");
        Tap("Developer");
        Tap("Analytics");
        Tap("Enable analytics");
        Assert.Contains("Button \"Disable analytics\"", Screen);
        Tap("Disable analytics");
        Assert.Contains("Button \"Enable analytics\"", Screen);
    }

    [Fact]
    public void J77_DeveloperInspectsAndResetsBiometrics()
    {
        Device.Biometrics = true;
        ToHome();
        LogIn(Hunter, HunterPassword);
        // Accepts the biometric offer that follows the login, so the credentials are stored and
        // SecureRecordExists reads True.
        Tap("Use");
        Tap("Developer");
        Tap("Biometrics");
        // The status is matched with a literal backslash-n between fields, because the dump shows
        // the line breaks escaped.
        Assert.Contains("Available=True\\nType=Face\\nUse=True\\nSecureRecordExists=True", Screen);
        Tap("Show credentials");
        // The stored credentials must equal exactly what was typed at login.
        Assert.Contains($"Email = {Hunter}\\nPassword = {HunterPassword}", Screen);
        Tap("close");
        Tap("Reset state");
        // Reset state clears both the stored choice (Unset) and the secure record.
        Assert.Contains("Use=Unset\\nSecureRecordExists=False", Screen);
    }

    [Fact]
    public void J78_DeveloperFiresATestChatNotification()
    {
        ToHome();
        LogIn(Hunter, HunterPassword);
        Tap("Developer");
        Tap("Notifications");
        Tap("Chat notification");
        Type("Chat ID", "1");
        Tap("Ok");
        Assert.Contains("-- notification \"Test chat notification\" \"This is a test chat notification with ChatId= 1\"", Screen);
        Tap("Test chat notification");
        // Tapping the local notification opens chat 1, whose messages include the seeded kudu
        // question.
        Assert.Contains("== ChatDetailsActivity", Screen);
        Assert.Contains("Is May good for kudu?", Screen);
    }

    [Fact]
    public void J79_PushNotificationsOpenTheBookingAndTheSubscriptionSearch()
    {
        ToHome();
        LogIn(Hunter, HunterPassword);
        // The payload's bookingId decides which booking opens, as the BK2 check below confirms.
        AppHost.Push("{\"title\":\"Booking confirmed\",\"body\":\"BK2 is confirmed\",\"pushGroup\":\"Booking\",\"pushType\":\"BookingConfirmed\",\"bookingId\":\"BK2\"}");
        Tap("Booking confirmed");
        Assert.Contains("== HunterBookingDetailsActivity", Screen);
        Assert.Contains("\"BK2\"", Screen);
        Back();

        // A subscription push opens the hunt search with subscription 1's filters, which include
        // Kudu Trophy Package.
        AppHost.Push("{\"title\":\"New offers\",\"body\":\"New hunts\",\"pushGroup\":\"Subscription\",\"pushType\":\"SubscriptionNewOffers\",\"subscriptionId\":\"1\"}");
        Tap("New offers");
        Assert.Contains("fragment SearchHuntsFragment", Screen);
        Assert.Contains("Kudu Trophy Package", Screen);
    }

    [Fact]
    public void ChatPushWhileLoggedOutOpensNothingAndAnUnknownPaymentLinkShowsNoSuccess()
    {
        ToHome();
        AppHost.Push("{\"title\":\"New message\",\"body\":\"Hi\",\"pushGroup\":\"Chat\",\"pushType\":\"ChatNewMessage\",\"chatId\":\"1\"}");
        Tap("New message");
        // With no login, tapping the chat push leaves the app on MainActivity and no chat opens.
        Assert.Contains("== MainActivity", Screen);
        Assert.DoesNotContain("ChatDetailsActivity", Screen);

        // A payment return link naming a transaction the server does not know must not show the
        // success text.
        AppHost.Link("https://www.trophy-trips.example/mobileStripe?transactionId=TX-NONE");
        Assert.DoesNotContain("You transaction was successful", Screen);
    }

    [Fact]
    public void DeveloperBiometricsWithoutSensorShowNoCredentials()
    {
        ToHome();
        Tap("Profile");
        Tap("Developer");
        Tap("Biometrics");
        Assert.Contains("Available=False", Screen);
        Tap("Show credentials");
        Assert.Contains("\"No credentials\"", Screen);
    }

    // A confirmed hunter registered on the server (POST api/Auth/Register, the emailed code, api/Auth/ConfirmEmail).
    (string Email, string Password) NewUser()
    {
        // "p" plus the first 11 of 32 hex digits gives a 12-character local part, different on
        // each call.
        var email = $"p{Guid.NewGuid():N}"[..12] + "@example.com";
        PostJson("/api/Auth/Register", $"{{\"FirstName\":\"Jo\",\"LastName\":\"Tester\",\"Email\":\"{email}\",\"Password\":\"Secret123\"}}");
        // Confirming with the server's own code lets the account log in at once. Every such user
        // is Jo Tester with password Secret123.
        PostJson("/api/Auth/ConfirmEmail", $"{{\"Email\":\"{email}\",\"Pin\":\"{Pin(email, "ConfirmEmail")}\"}}");
        return (email, "Secret123");
    }

    /// <summary>
    /// The test server lists every pin sent to the address. Last takes the newest one with the
    /// given purpose and throws if there is none, so a ConfirmEmail code never answers a
    /// ChangeEmail lookup.
    /// </summary>
    string Pin(string email, string purpose) => (string)ServerGet($"/test/pins?email={Uri.EscapeDataString(email)}").Last(p => (string)p["Purpose"] == purpose)["Code"];

    /// <summary>
    /// Reviews are kept per platform and per device, keyed by the android_id file in the app's data
    /// folder.
    /// </summary>
    JToken Review() => ServerGet($"/api/AppReviews/Android/{File.ReadAllText(Path.Combine(Device.DataDir, "android_id"))}");

    // What the server holds for this user: signs in over the API and calls the path with the token.
    JToken AsUser(string email, string password, string path, HttpMethod method = null, string json = null)
    {
        // A new client per call keeps the bearer header set below out of every other request.
        using var http = new HttpClient { BaseAddress = new Uri(server.Url) };
        // Login goes through Send, so a wrong password fails the test with the server's response
        // body.
        var token = (string)JToken.Parse(Send(http, HttpMethod.Post, "/api/Auth/Login", $"{{\"Login\":\"{email}\",\"Password\":\"{password}\"}}"))["Token"];
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        var body = Send(http, method ?? HttpMethod.Get, path, json);
        // An empty body, such as a PUT may return, gives null, because JToken.Parse would throw on
        // it.
        return body.Length == 0 ? null : JToken.Parse(body);
    }

    void PostJson(string path, string json)
    {
        using var http = new HttpClient { BaseAddress = new Uri(server.Url) };
        Send(http, HttpMethod.Post, path, json);
    }

    static string Send(HttpClient http, HttpMethod method, string path, string json)
    {
        // A null json sends a request with no content, as the GET calls do.
        var request = new HttpRequestMessage(method, path) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
        var response = http.Send(request);
        // The body is read before the status check so that a failed assertion message includes the
        // server's reply.
        var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        Assert.True(response.IsSuccessStatusCode, $"{method} {path}: {body}");
        return body;
    }

    // The server's version policy, then the app's process starts again (fresh data folder), past the theme dialog.
    void Restart(string minimum, string latest)
    {
        PostJson("/test/app-versions", $"{{\"Minimum\":\"{minimum}\",\"Latest\":\"{latest}\"}}");
        AppHost.Stop();
        // CreateTempSubdirectory makes a new, uniquely named folder with this prefix on every
        // call, so each restart is a first start.
        AppHost.Start(server.Url, Directory.CreateTempSubdirectory("selrerix-app-").FullName);
    }
}
