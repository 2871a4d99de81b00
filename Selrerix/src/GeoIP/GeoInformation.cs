namespace Selrerix.GeoIP;

/// <summary>
/// Where a user's request came from, as resolved from the IP address.
/// </summary>
public class GeoInformation
{
}
