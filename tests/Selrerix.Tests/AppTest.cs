// The base of the job tests: one HuntServer per test run, and per test a fresh app started the way the Device starts it.
using System.Diagnostics;
using DeviceHost;
using MvvmCross;
using Newtonsoft.Json.Linq;
using Selrerix.Hunt.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selrerix.Tests;

/// <summary>The HuntServer (AppHost.StartServer), once for every test of the "Device" collection.</summary>
public sealed class ServerFixture : IDisposable
{
    private readonly Process _process;

    public ServerFixture() => (_process, Url) = AppHost.StartServer();

    public string Url { get; }

    public void Dispose()
    {
        if (!_process.HasExited) _process.Kill(true);
    }
}

[CollectionDefinition("Device")]
public sealed class DeviceCollection : ICollectionFixture<ServerFixture>;

/// <summary>
/// Starts the app against the server as the Device does (fresh data folder, Setup, test hook, launcher) and stops it
/// after the test. Derived classes are in the "Device" collection and take the ServerFixture in their constructor.
/// </summary>
[Collection("Device")]
public abstract class AppTest : IDisposable
{
    private readonly HttpClient _http;

    protected AppTest(ServerFixture server)
    {
        _http = new HttpClient { BaseAddress = new Uri(server.Url) };
        try { AppHost.Start(server.Url, Directory.CreateTempSubdirectory("selrerix-app-").FullName); }
        catch
        {
            Dispose();
            throw;
        }
    }

    public void Dispose()
    {
        AppHost.Stop();
        _http.Dispose();
    }

    /// <summary>What the device shows now (AppHost.Screen).</summary>
    protected static string Screen => AppHost.Screen();

    protected static void Tap(string what) => AppHost.Tap(what);
    protected static void Type(string field, string text) => AppHost.Type(field, text);
    protected static void Item(string list, int index, string view = null) => AppHost.Item(list, index, view);
    protected static void Back() => AppHost.Back();

    /// <summary>The date picker: tap the date field, type the date, OK.</summary>
    protected static void PickDate(string field, string date)
    {
        Tap(field);
        Type("Date", date);
        Tap("OK");
    }

    /// <summary>A first start asks for the theme and prompts to log in: system theme, back, and the Home tab shows.</summary>
    protected static void ToHome()
    {
        Tap("Use system settings");
        Back();
        Assert.Contains("fragment HomeFragment", Screen);
    }

    /// <summary>Logs in as a user does: Profile tab, Log in, email and password, Log in.</summary>
    protected static void LogIn(string email, string password)
    {
        Tap("Profile");
        Tap("Log in");
        Type("Email", email);
        Type("passwordEditText", password);
        Tap("Log in");
        Assert.True(Mvx.IoCProvider.Resolve<IAuthenticationService>().IsLoggedIn, Screen);
    }

    /// <summary>GET on the server (its store for assertions), e.g. /test/pins?email=.</summary>
    protected JToken ServerGet(string path) => JToken.Parse(_http.GetStringAsync(path).GetAwaiter().GetResult());

    /// <summary>POST to the server's test hooks: /test/transactions/{id}/paid, /test/tokens/expire.</summary>
    protected void ServerPost(string path) => _http.PostAsync(path, null).GetAwaiter().GetResult().EnsureSuccessStatusCode();
}
