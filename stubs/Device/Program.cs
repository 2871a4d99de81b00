// Stand-in for the Android device's host side: the console that starts the HuntServer (or takes --server URL) and the app, then reads typed commands.
using System.Diagnostics;

namespace DeviceHost;

public static class Program
{
    const string Help = "commands: tap <id|text> | item <listId> <index> [<id|text>] | type <id|\"hint\"> <text> | back | account <email|-> | pick <path> | push <json> | link <url> | show | quit";

    public static int Main(string[] args)
    {
        string url = null;
        for (var i = 0; i < args.Length - 1; i++)
            if (args[i] == "--server") url = args[++i];
        Process server = null;
        if (url == null) (server, url) = AppHost.StartServer();
        try
        {
            try { AppHost.Start(url, fingerprint: args.Contains("--fingerprint")); }
            catch (Exception e)
            {
                Console.WriteLine("! the app crashed at start: " + e);
                return 1;
            }
            Console.WriteLine($"server {url}; {AppHost.ServerConfig}; device data {Android.App.Device.DataDir}");
            Console.WriteLine(Help);
            Console.Write(AppHost.Screen());
            for (string line; (line = Console.ReadLine()) != null;)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                var parts = line.Split(' ', 2);
                var rest = parts.Length > 1 ? parts[1].Trim() : "";
                try
                {
                    switch (parts[0])
                    {
                        case "tap": AppHost.Tap(rest); break;
                        case "item": var p = rest.Split(' ', 3); AppHost.Item(p[0], int.Parse(p[1]), p.Length > 2 ? p[2] : null); break;
                        case "type": p = rest.StartsWith('"') ? rest[1..].Split("\" ", 2) : rest.Split(' ', 2); AppHost.Type(p[0].Trim('"'), p.Length > 1 ? p[1] : ""); break;
                        case "back": AppHost.Back(); break;
                        case "account": Android.App.Device.GoogleIdToken = Android.App.Device.FacebookAccessToken = rest is "-" or "" ? null : rest; break;
                        case "pick": AppHost.Pick(rest); break;
                        case "push": AppHost.Push(rest); break;
                        case "link": AppHost.Link(rest); break;
                        case "show": AppHost.Run(() => { }); break;
                        case "quit": return 0;
                        default: Console.WriteLine(Help); continue;
                    }
                }
                catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException or Newtonsoft.Json.JsonException)
                {
                    Console.WriteLine("! " + e.Message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("! the app threw: " + e);
                }
                Console.Write(AppHost.Screen());
            }
            return 0;
        }
        finally
        {
            if (server is { HasExited: false }) server.Kill(true);
        }
    }
}
