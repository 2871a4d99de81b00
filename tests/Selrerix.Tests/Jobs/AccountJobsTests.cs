// Jobs J01-J09 (sign-in and account): password and emailed-code login, Google/Facebook sign-in (Apple's error), biometric login and enrolment, hunter sign-up, outfitter application, password reset, log out, account deletion.
using System.Text;
using Android.App;
using MvvmCross;
using Selrerix.Hunt.Services;
using Xunit;

namespace Selrerix.Tests.Jobs;

/// <summary>
/// Each test gets a fresh app from the AppTest constructor. The server Url is also kept for
/// ServerPostJson, which needs a client of its own because AppTest keeps its HttpClient private.
/// </summary>
public sealed class AccountJobsTests(ServerFixture server) : AppTest(server)
{
    readonly string _url = server.Url;

    [Fact]
    public void J01_LogsInWithPassword()
    {
        // The login prompt of a first start, under the theme question.
        Tap("Use system settings");
        // The first-start login form is already open, so no Profile tap is needed before typing.
        Type("Email", "hunter@example.com");
        Type("passwordEditText", "Hunter123");
        Tap("Log in");
        Assert.Contains("== MainActivity", Screen);
        Assert.Contains("\"John Walker\"", Screen);
        Assert.True(LoggedIn);
    }

    [Fact]
    public void J02_LogsInWithEmailedCode()
    {
        ToLogin();
        // emailLoginButton switches to the passwordless form, which asks only for the email and
        // sends a code.
        Tap("emailLoginButton");
        Assert.Contains("\"Log in with email\"", Screen);
        Type("Email", "anna@example.com");
        Tap("Log in");
        Assert.Contains("\"Please confirm your email\"", Screen);
        // Typing the code finishes login without any confirm tap. The code is read back from the
        // server's test store.
        Type("pincode_view", Pin("anna@example.com"));
        Assert.Contains("== MainActivity", Screen);
        Assert.Contains("\"Anna Berg\"", Screen);
    }

    [Fact]
    public void J03_LogsInWithGoogle()
    {
        // The token must be set before the Google tap, because the app reads it then. Its email
        // claim picks the account.
        Device.GoogleIdToken = IdToken("social-only@example.com");
        ToLogin();
        Tap("Continue with Google");
        Assert.Contains("== MainActivity", Screen);
        Assert.Contains("\"Sam Social\"", Screen);
    }

    [Fact]
    public void J03_SignsUpWithFacebook()
    {
        // With a Facebook token set, sign-up creates an account whose email is expected to be
        // facebook-, then ten hex digits, then @social.example.
        Device.FacebookAccessToken = "fb-access-token-j03";
        ToLogin();
        Tap("Sign up");
        Tap("I am a hunter");
        Tap("Sign up with Facebook");
        Tap("Profile");
        Assert.Matches("\"facebook-[0-9a-f]{10}@social.example\"", Screen);
    }

    [Fact]
    public void J04_EnrolsBiometricsAndLogsInWithThemWhenTheSessionHasEnded()
    {
        // Biometrics must be on for the device before login, or the enrolment question never
        // appears.
        Device.Biometrics = true;
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Assert.Contains("\"Do you want to use Biometric to authenticate with TorroTix?\"", Screen);
        Tap("Use");
        Assert.True(Mvx.IoCProvider.Resolve<ISettingsService>().UseBiometricsAuth);

        // The server ends the session; the next call finds it gone and the app logs out, keeping biometrics.
        ServerPost("/test/tokens/expire?refresh=true");
        Tap("Bookings");
        // The server's refusal is shown as an error notice, and the session is dropped.
        Assert.Contains("Error: Authorization has been denied for this request.", Screen);
        Assert.False(LoggedIn);
        Tap("close");
        Tap("Profile");
        // With biometrics enrolled, Log in signs in from the stored credentials without typing
        // email or password.
        Tap("Log in");
        Assert.True(LoggedIn, Screen);
        Assert.Contains("\"John Walker\"", Screen);
    }

    [Fact]
    public void J05_SignsUpAsHunterWithPassword()
    {
        ToSignUp();
        Tap("I am a hunter");
        Tap("Sign up with password");
        Type("Email", "erik.lind@example.com");
        Type("First name", "Erik");
        Type("Last name (optional)", "Lind");
        Type("Password", "Secret12");
        Type("Confirm password", "Secret12");
        // Register sends the code, and typing it on the pin screen completes the registration.
        Tap("Register");
        Type("pincode_view", Pin("erik.lind@example.com"));
        Assert.Contains("\"Registration completed!\"", Screen);
        Assert.Contains("Dear Erik, welcome to TorroTix!", Screen);
        // Sign-up with a password does not log in, so the new password is proved by a normal
        // login.
        Tap("Go back to login");
        LogIn("erik.lind@example.com", "Secret12");
    }

    [Fact]
    public void J05_SignsUpAsHunterWithEmailOnly()
    {
        ToSignUp();
        Tap("I am a hunter");
        Tap("Sign up with email");
        // The email-only form has no password field, so it has no Show password toggle either.
        Assert.DoesNotContain("Show password", Screen);
        Type("Email", "mia.holm@example.com");
        Type("First name", "Mia");
        Tap("Register");
        Type("pincode_view", Pin("mia.holm@example.com"));
        // Unlike sign-up with a password, the email-only sign-up is logged in right after the
        // code.
        Assert.True(LoggedIn);
        Tap("Profile");
        Assert.Contains("\"mia.holm@example.com\"", Screen);
    }

    [Fact]
    public void J06_AppliesAsOutfitter()
    {
        ToSignUp();
        Tap("I am an outfitter");
        Assert.Contains("\"Outfitter registration\"", Screen);
        Type("Email", "tom.banda@zambezi.com");
        Type("Company name", "Zambezi Safaris");
        Type("Contact person name", "Tom Banda");
        Type("Website", "zambezi-safaris.example");
        Type("Comment", "Plains game since 2010");
        Tap("Send request");
        Assert.Contains("\"Your application is received!\"", Screen);
        Assert.Contains("Dear Tom Banda, thank you for your registration request", Screen);
        Tap("Ok, thanks");
        Assert.Contains("== MainActivity", Screen);
        // An outfitter application only sends a request; the app stays logged out.
        Assert.False(LoggedIn);
    }

    [Fact]
    public void J07_ResetsForgottenPassword()
    {
        // An account made by an emailed-code login, so it has no password yet.
        ServerPostJson("/Session/Secret", "{\"Email\":\"olle.reset@example.com\"}");
        ToLogin();
        Tap("Forgot password?");
        Type("email", "olle.reset@example.com");
        Tap("Send");
        // The reset code goes to the account created above, and the password typed next becomes
        // its first one.
        Type("pincode_view", Pin("olle.reset@example.com"));
        Type("password", "Olle1234");
        Type("Confirm password", "Olle1234");
        Tap("Reset password");
        Assert.Contains("\"You have successfully changed your password.\"", Screen);
        Tap("Go back to login");
        // The new password is proved by a plain password login on the same form.
        Type("Email", "olle.reset@example.com");
        Type("passwordEditText", "Olle1234");
        Tap("Log in");
        Assert.True(LoggedIn, Screen);
    }

    [Fact]
    public void J08_LogsOut()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Profile");
        Tap("Settings");
        Tap("Log out");
        Assert.Contains("\"Are you sure you want to log out?\"", Screen);
        // This second Log out is the confirm button of the question dialog.
        Tap("Log out");
        Assert.False(LoggedIn);
        Assert.DoesNotContain("Log out", Screen);
        Assert.DoesNotContain("John Walker", Screen);
        // With the session gone, the Profile tab offers Log in again.
        Back();
        Assert.Contains("- Button \"Log in\"", Screen);
    }

    [Fact]
    public void J09_DeletesAccount()
    {
        ToLogin();
        Tap("emailLoginButton");
        Type("Email", "leaving.soon@example.com");
        Tap("Log in");
        Type("pincode_view", Pin("leaving.soon@example.com"));
        Tap("Profile");
        Tap("Settings");
        Tap("Privacy");
        Tap("Delete account");
        Assert.Contains("\"WARNING!\"", Screen);
        // Deletion needs the account's own email typed again before Delete takes effect.
        Type("Email", "leaving.soon@example.com");
        Tap("Delete");
        Assert.Contains("Info: Your account has been succesfully deleted.", Screen);
        Assert.False(LoggedIn);
        Assert.DoesNotContain("Delete account", Screen);
    }

    [Fact]
    public void WrongPasswordOrCodeShowsTheServersErrorAndKeepsTheScreen()
    {
        ToLogin();
        Type("Email", "hunter@example.com");
        // This password differs from the Hunter123 that logs in elsewhere only in the case of its
        // first letter, so the server refuses it.
        Type("passwordEditText", "hunter123");
        Tap("Log in");
        Assert.Contains("== LoginActivity", Screen);
        Assert.Contains("Error: The user name or password is incorrect.", Screen);
        // close dismisses the error notice, so the next taps reach the form.
        Tap("close");

        Tap("emailLoginButton");
        Tap("Log in");
        // 000000 is not a code the server sent, so the pin screen stays and shows the server's
        // error.
        Type("pincode_view", "000000");
        Assert.Contains("== PincodeActivity", Screen);
        Assert.Contains("Error: SecretNumber: the code is wrong or has expired", Screen);
        Assert.False(LoggedIn);
    }

    [Fact]
    public void CancelledSocialSignInStaysAndAppleShowsItsError()
    {
        ToLogin();
        // No token is set in this test, and both taps are expected to leave the login screen
        // without a session.
        Tap("Continue with Google");
        Tap("Continue with Facebook");
        Assert.Contains("== LoginActivity", Screen);
        Assert.False(LoggedIn);
        Tap("Continue with Apple");
        // Apple sign-in is refused with an error on Android.
        Assert.Contains("Error: Apple auth is not supported on Android platform", Screen);
    }

    [Fact]
    public void BiometricLoginFailsWithoutEnrolmentAndADeclineIsNotAskedAgain()
    {
        Device.Biometrics = true;
        ToLogin();
        Tap("Log in with biometrics");
        // No credentials are stored: nothing is asked, no error shows, and the form stays.
        Assert.DoesNotContain("-- notice Error", Screen);
        Assert.False(LoggedIn);
        // Back leaves the login form, so LogIn can start again from the Profile tab.
        Back();
        LogIn("hunter@example.com", "Hunter123");
        // Decline answers the enrolment question that comes after login when biometrics are on. It
        // is saved as off, and the test expects no dialog afterwards.
        Tap("Decline");
        Assert.False(Mvx.IoCProvider.Resolve<ISettingsService>().UseBiometricsAuth);
        Assert.DoesNotContain("AlertDialog", Screen);
    }

    [Fact]
    public void SignUpFormsRefuseInvalidTypedFields()
    {
        ToLogin();
        Tap("Sign up");
        Tap("I am a hunter");
        Tap("Sign up with password");
        // erik@ has no domain, so the form is refused with the generic error.
        Type("Email", "erik@");
        Tap("Register");
        Assert.Contains("Error: Please make sure that all fields are filled in correctly and try again", Screen);
        Tap("close");
        Type("Email", "erik@example.com");
        Type("First name", "Erik");
        Type("Password", "Secret12");
        // Passwords that differ by one character keep the registration screen and show the same
        // generic error.
        Type("Confirm password", "Secret13");
        Tap("Register");
        Assert.Contains("== RegistrationActivity", Screen);
        Assert.Contains("Error: Please make sure", Screen);
        Tap("close");
        // Two Backs leave the form and the method choice, returning to the role choice where the
        // outfitter button is.
        Back();
        Back();

        Tap("I am an outfitter");
        Type("Email", "tom.banda@zambezi.com");
        // An invalid website keeps the outfitter form on screen with the generic error, just as a
        // bad email does.
        Type("Website", "not a site");
        Tap("Send request");
        Assert.Contains("== RegistrationActivity", Screen);
        Assert.Contains("Error: Please make sure", Screen);
    }

    [Fact]
    public void PasswordResetRefusesUnknownEmailAndUnmatchedPasswords()
    {
        ToLogin();
        Tap("Forgot password?");
        Type("email", "nobody@example.com");
        Tap("Send");
        Assert.Contains("== EmailActivity", Screen);
        // The error names the field the server refused, here Email.
        Assert.Contains("Error: Email: no account uses this email", Screen);
        Tap("close");
        Type("email", "anna@example.com");
        Tap("Send");
        Type("pincode_view", Pin("anna@example.com"));
        Type("password", "Anna5678");
        // Passwords that do not match are reported with the fill-all-fields error, and the screen
        // stays.
        Type("Confirm password", "Anna5679");
        Tap("Reset password");
        Assert.Contains("== PasswordActivity", Screen);
        Assert.Contains("Error: All fields should be filled", Screen);
    }

    [Fact]
    public void CancelKeepsTheSessionAndDeletionNeedsTheAccountsEmail()
    {
        ToHome();
        LogIn("anna@example.com", "Anna1234");
        Tap("Profile");
        Tap("Settings");
        Tap("Log out");
        // Cancel in the log-out question keeps the session.
        Tap("Cancel");
        Assert.True(LoggedIn);
        Tap("Privacy");
        Tap("Delete account");
        Tap("Cancel");
        Tap("Delete account");
        // Another existing account's email is not enough; it must be the email of this account.
        Type("Email", "hunter@example.com");
        Tap("Delete");
        Assert.Contains("Error: Email: the email does not match your account", Screen);
        Assert.True(LoggedIn);
    }

    /// <summary>
    /// Resolved on each read, so it reflects the app that AppTest started for the current test.
    /// </summary>
    static bool LoggedIn => Mvx.IoCProvider.Resolve<IAuthenticationService>().IsLoggedIn;

    /// <summary>From Home: Profile tab, Log in.</summary>
    static void ToLogin()
    {
        // ToHome answers the first-start theme question and closes the login prompt, so here the
        // login screen is reached from Profile.
        ToHome();
        Tap("Profile");
        Tap("Log in");
        Assert.Contains("== LoginActivity", Screen);
    }

    /// <summary>Sign up on the login prompt of a first start (a Log in from Profile would wait for that login screen to close).</summary>
    static void ToSignUp()
    {
        Tap("Use system settings");
        Tap("Sign up");
    }

    /// <summary>The code the server last emailed to this address and not used yet.</summary>
    string Pin(string email) => (string)ServerGet($"/test/pins?email={email}").Last(p => (bool)p["Used"] == false)["Code"];

    /// <summary>A Google id token (unsigned) whose claims name the account.</summary>
    static string IdToken(string email) =>
        "eyJhbGciOiJub25lIn0." + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{{\"email\":\"{email}\"}}")).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ".sig";

    void ServerPostJson(string path, string json)
    {
        // A new client for each call, disposed on return. Unlike ServerPost, it sends a JSON body.
        using var http = new HttpClient { BaseAddress = new Uri(_url) };
        // A non-success status throws, which fails the test at this setup step.
        http.PostAsync(path, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();
    }
}
