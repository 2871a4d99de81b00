/*
 * Carries a link's URL, its query parameters as a dictionary, and the kind of link.
 */
namespace Selrerix.Hunt.Models;

public class AppLinkData
{
    public string Url { get; set; }

    public Dictionary<string, string> UrlParams { get; set; }

    public AppLinkType Type { get; set; }
}
