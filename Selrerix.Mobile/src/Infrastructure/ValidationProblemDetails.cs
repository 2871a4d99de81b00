/*
 * Newtonsoft-mapped problem-details body with per-field validation errors.
 */
using Newtonsoft.Json;

namespace Selrerix.Mobile.Infrastructure;

public class ValidationProblemDetails
{
    [JsonProperty("detail")]
    public string? Detail { get; set; }

    [JsonProperty("status")]
    public int? Status { get; set; }

    [JsonProperty("title")]
    public string? Title { get; set; }

    [JsonProperty("type")]
    public string? Type { get; set; }
    
    [JsonProperty("errors")]
    public IDictionary<string, string[]>? Errors { get; set; }
    
    /// <summary>
    /// Flattens every field's messages into "Key: message", with the key's first letter upper-cased
    /// and the message lower-cased: {"email": ["Is REQUIRED"]} gives "Email: is required". Null
    /// Errors gives null.
    /// </summary>
    public string[]? ReadableErrors => Errors?
        .SelectMany(x => x.Value?.Select(
                        v => $"{(x.Key?.FirstOrDefault().ToString() ?? string.Empty).ToUpper()}{string.Join("", x.Key?.Skip(1) ?? string.Empty)}: {v?.ToLowerInvariant() ?? string.Empty}")!)
        .ToArray();
}
