// Stand-in for the app's remote server (website root with /api/... and the API root, one process on 127.0.0.1): host, JSON wire settings, bearer auth, errors, test-only hooks.
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HuntServer;

public static class Program
{
    public static void Main(string[] args)
    {
        var port = 5080;
        var seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
        var verbose = false;
        for (var i = 0; i < args.Length; i++)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i]); break;
                case "--seed": seed = args[++i]; break;
                case "--verbose": verbose = true; break;
            }

        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        var api = new Api(app, Store.Load(seed), verbose);
        AccountsEndpoints.Map(api);
        HuntsEndpoints.Map(api);
        BookingsEndpoints.Map(api);
        MapTestHooks(api);
        // The website's return page: it hands the billing provider's return on to the app's link host, where the app takes it.
        app.MapGet("/mobileStripe", (HttpContext http) => Results.Redirect("https://www.trophy-trips.example/mobileStripe" + http.Request.QueryString));
        app.MapFallback((RequestDelegate)(http =>
        {
            Console.WriteLine($"[404] {http.Request.Method} {http.Request.Path}{http.Request.QueryString}");
            return Api.WriteError(http, 404, "Not found", $"No endpoint {http.Request.Method} {http.Request.Path}");
        }));
        app.Start();
        Console.WriteLine($"HuntServer listening on {app.Urls.First()}");
        app.WaitForShutdown();
    }

    // Test-only hooks: read the codes that would go out by email, settle a payment, expire access tokens (and sessions).
    static void MapTestHooks(Api api)
    {
        api.Get("/test/pins", c => c.S.Pins.Where(p => c.Q("email") == null || p.Email.Equals(c.Q("email"), StringComparison.OrdinalIgnoreCase))
            .Select(p => new { p.Email, p.Purpose, p.Code, p.Used }).ToList());
        api.Post("/test/transactions/{id}/paid", c =>
        {
            var t = c.S.Transactions.FirstOrDefault(x => x.Id == c.R("id")) ?? throw ApiError.NotFound("Transaction");
            c.S.MarkPaid(t);
            return new { t.Id, t.State };
        });
        api.Post("/test/tokens/expire", c =>
        {
            foreach (var t in c.S.AccessTokens.Values) t.Expires = DateTime.UtcNow.AddSeconds(-1);
            // ?refresh=true: the sessions end too (refresh tokens expire), as after a long time away.
            if (c.Q("refresh") == "true") foreach (var k in c.S.RefreshTokens.Keys.ToList()) c.S.RefreshTokens[k] = (c.S.RefreshTokens[k].UserId, DateTime.UtcNow.AddSeconds(-1));
            return null;
        });
        api.Post("/test/app-versions", c => c.S.AppVersions = c.Body<AppVersionPolicy>());
        // The payment page the app opens: the billing stand-in takes no payment; its link returns to the address the app gave, with the transaction's id.
        api.Get("/test/stripe/{id}", c =>
        {
            var t = c.S.Transactions.FirstOrDefault(x => x.Id == c.R("id")) ?? throw ApiError.NotFound("Transaction");
            var back = t.ReturnUrl == null ? "" : $"<p><a href=\"{System.Net.WebUtility.HtmlEncode($"{t.ReturnUrl}{(t.ReturnUrl.Contains('?') ? '&' : '?')}transactionId={t.Id}")}\">Back to the app</a></p>";
            return new FileBody(System.Text.Encoding.UTF8.GetBytes(
                $"<html><body><h1>Billing stand-in</h1><p>Transaction {t.Id}: no payment was taken (unpaid).</p>{back}</body></html>"), "text/html");
        });
    }
}

public sealed class ApiError(int status, string title, string detail = null, IDictionary<string, string[]> errors = null) : Exception(title)
{
    public int Status => status;
    public string Title => Message;
    public string Detail => detail;
    public IDictionary<string, string[]> Errors => errors;
    public static ApiError Bad(string detail) => new(400, "Request failed", detail);
    public static ApiError NotFound(string what) => new(404, "Not found", $"{what} not found");
    public static ApiError Field(string field, string message) => new(400, "One or more validation errors occurred.", message, new Dictionary<string, string[]> { [field] = [message] });
}

public sealed record FileBody(byte[] Data, string ContentType);

/// <summary>Registers routes; each handler runs under the store lock and returns the response object.</summary>
public sealed class Api(WebApplication app, Store store, bool verbose)
{
    public void Get(string p, Func<Ctx, object> h) => Map("GET", p, h);
    public void Post(string p, Func<Ctx, object> h) => Map("POST", p, h);
    public void Put(string p, Func<Ctx, object> h) => Map("PUT", p, h);
    public void Patch(string p, Func<Ctx, object> h) => Map("PATCH", p, h);
    public void Delete(string p, Func<Ctx, object> h) => Map("DELETE", p, h);

    void Map(string verb, string pattern, Func<Ctx, object> handler) =>
        app.MapMethods(pattern, [verb], (RequestDelegate)(http => Handle(http, handler)));

    async Task Handle(HttpContext http, Func<Ctx, object> handler)
    {
        var c = new Ctx(http, store);
        try
        {
            if (http.Request.HasFormContentType) c.Form = await http.Request.ReadFormAsync();
            else c.BodyText = await new StreamReader(http.Request.Body).ReadToEndAsync();
            object result;
            lock (store)
            {
                store.Tick();
                c.Authenticate();
                result = handler(c);
            }
            if (verbose) Console.WriteLine($"[200] {http.Request.Method} {http.Request.Path}{http.Request.QueryString}");
            if (result is FileBody f)
            {
                http.Response.ContentType = f.ContentType;
                await http.Response.Body.WriteAsync(f.Data);
            }
            else if (result != null)
            {
                http.Response.ContentType = "application/json; charset=utf-8";
                await http.Response.WriteAsync(JsonConvert.SerializeObject(result, Json.Settings));
            }
        }
        catch (ApiError e)
        {
            if (verbose) Console.WriteLine($"[{e.Status}] {http.Request.Method} {http.Request.Path}: {e.Detail ?? e.Title}");
            await WriteError(http, e.Status, e.Title, e.Detail, e.Errors);
        }
        catch (Exception e) when (e is JsonException or FormatException or InvalidCastException or ArgumentException)
        {
            await WriteError(http, 400, "The request is invalid.", e.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine($"[500] {http.Request.Method} {http.Request.Path}: {e}");
            await WriteError(http, 500, "An error occurred while processing your request.", e.Message);
        }
    }

    /// <summary>
    /// Problem details (what the app parses when both roots are one address); old /api calls also carry
    /// "Message". An "Errors" array cannot go along: it collides with the problem's "errors" map.
    /// </summary>
    public static Task WriteError(HttpContext http, int status, string title, string detail, IDictionary<string, string[]> errors = null)
    {
        var body = new JObject { ["type"] = "about:blank", ["title"] = title, ["status"] = status, ["detail"] = detail };
        if (errors != null) body["errors"] = JObject.FromObject(errors);
        if (http.Request.Path.StartsWithSegments("/api")) body["Message"] = detail ?? title;
        http.Response.StatusCode = status;
        http.Response.ContentType = "application/problem+json; charset=utf-8";
        return http.Response.WriteAsync(body.ToString(Formatting.None));
    }
}

/// <summary>One request: its body, query, route values and the caller found from the bearer token.</summary>
public sealed class Ctx(HttpContext http, Store store)
{
    public HttpContext Http => http;
    public Store S => store;
    public string BodyText;
    public IFormCollection Form;
    public User User;

    public string Origin => $"{http.Request.Scheme}://{http.Request.Host}";
    public string Q(string key) => http.Request.Query.TryGetValue(key, out var v) ? v.FirstOrDefault() : null;
    public int? QInt(string key) => int.TryParse(Q(key), out var i) ? i : null;
    public string R(string key) => http.GetRouteValue(key)?.ToString();
    public int RInt(string key) => int.Parse(R(key));
    public string Header(string key) => http.Request.Headers[key].FirstOrDefault();

    public T Body<T>() where T : new() =>
        string.IsNullOrWhiteSpace(BodyText) ? new T() : JsonConvert.DeserializeObject<T>(BodyText, Json.Settings) ?? new T();

    public T Query<T>() where T : new() => Json.FromQuery<T>(http.Request.Query);

    public void Authenticate()
    {
        var auth = Header("Authorization");
        if (auth == null || !auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return;
        if (store.AccessTokens.TryGetValue(auth[7..].Trim(), out var t) && t.Expires > DateTime.UtcNow)
            User = store.Users.FirstOrDefault(u => u.Id == t.UserId);
    }

    /// <summary>The caller, or 401 (missing, unknown or stale access token: the app then refreshes).</summary>
    public User Need(string role = null)
    {
        if (User == null) throw new ApiError(401, "Unauthorized", "Authorization has been denied for this request.");
        if (role != null && !User.Roles.Contains(role))
            throw new ApiError(403, "Forbidden", $"This action is available only for {role.ToLowerInvariant()}s.");
        return User;
    }

    public Outfitter NeedOutfitter() => store.Outfitters.First(o => o.Id == Need(Roles.Outfitter).OutfitterId);
}

public static class Roles
{
    public const string Hunter = "Hunter", Outfitter = "Outfitter";
}

/// <summary>Newtonsoft settings as the app writes/reads them, lenient about enums (names the shared library lacks, flag arrays).</summary>
public static class Json
{
    public static readonly JsonSerializerSettings Settings = new()
    {
        Converters = { new LenientEnumConverter() },
        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
    };

    static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

    /// <summary>Binds flattened query keys (A.B, A[0], A[1].B, repeated keys) onto T.</summary>
    public static T FromQuery<T>(IQueryCollection query) where T : new()
    {
        var root = new JObject();
        foreach (var (key, values) in query)
            foreach (var value in values)
                Put(root, key, value);
        return root.ToObject<T>(Serializer) ?? new T();
    }

    static void Put(JObject root, string key, string value)
    {
        var steps = Regex.Matches(key, @"\[(\d+)\]|[^.\[\]]+").Select(m => m.Groups[1].Success ? (object)int.Parse(m.Groups[1].Value) : m.Value).ToList();
        JToken cur = root;
        for (var i = 0; i < steps.Count; i++)
        {
            var last = i == steps.Count - 1;
            JToken next = last ? new JValue(value) : steps[i + 1] is int ? new JArray() : new JObject();
            if (steps[i] is string name && cur is JObject o)
            {
                var prop = o.Property(name, StringComparison.OrdinalIgnoreCase);
                if (prop == null) o[name] = next;
                else if (last) prop.Value = prop.Value is JArray a ? new JArray(a.Append(next)) : new JArray(prop.Value, next);
                else next = prop.Value;
                cur = next;
            }
            else if (steps[i] is int index && cur is JArray arr)
            {
                while (arr.Count <= index) arr.Add(JValue.CreateNull());
                if (last || arr[index].Type == JTokenType.Null) arr[index] = next;
                cur = arr[index];
            }
            else return;
        }
    }

    /// <summary>Reads an enum from a number, a name, "A, B" or an array of names; unknown names are skipped.</summary>
    sealed class LenientEnumConverter : JsonConverter
    {
        public override bool CanWrite => false;
        public override bool CanConvert(Type t) => (Nullable.GetUnderlyingType(t) ?? t).IsEnum;
        public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => throw new NotSupportedException();

        public override object ReadJson(JsonReader reader, Type objectType, object existing, JsonSerializer s)
        {
            var type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            long value = 0;
            var any = false;
            void Add(object token)
            {
                foreach (var part in Convert.ToString(token, System.Globalization.CultureInfo.InvariantCulture)!.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    var member = long.TryParse(part, out var n) ? n : Parse(type, part);
                    if (member != null) { value |= member.Value; any = true; }
                }
            }
            // Newtonsoft's StringEnumConverter does not read a JSON array into an enum. Here the
            // array's items are OR-ed together: a flags enum with One = 1 and Two = 2 reads
            // ["One", "Two"] as 3.
            if (reader.TokenType == JsonToken.StartArray)
                while (reader.Read() && reader.TokenType != JsonToken.EndArray) Add(reader.Value);
            else if (reader.TokenType is JsonToken.Integer or JsonToken.String or JsonToken.Float) Add(reader.Value);
            if (any) return Enum.ToObject(type, value);
            // Unlike Newtonsoft's own enum reading, which throws a serialization error for a name
            // it cannot match, a value with no known member (or a null token) gives the enum's
            // zero value here, or null when the target is a nullable enum.
            return type == objectType ? Activator.CreateInstance(type) : null;
        }

        static long? Parse(Type type, string name)
        {
            static string Norm(string s)
            {
                s = s.ToLowerInvariant();
                if (s.EndsWith("tv")) s = s[..^2];
                return s.TrimEnd('s');
            }
            // A name with no exact case-insensitive match is tried again after lowercasing both
            // sides, dropping a final "tv" and then any trailing 's' letters. So "Boats" finds a
            // member named "Boat", a near match that Newtonsoft's StringEnumConverter would
            // reject.
            var found = Enum.GetNames(type).FirstOrDefault(n => n.Equals(name, StringComparison.OrdinalIgnoreCase))
                        ?? Enum.GetNames(type).FirstOrDefault(n => Norm(n) == Norm(name));
            return found == null ? null : Convert.ToInt64(Enum.Parse(type, found));
        }
    }
}
