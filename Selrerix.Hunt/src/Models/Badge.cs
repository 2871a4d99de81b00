/*
 * Describes one badge: how many items it counts, its kind, and whether it is high severity.
 */
namespace Selrerix.Hunt.Models;

public class Badge
{
    public int Count { get; set; }

    public BadgeType Type { get; set; }

    public bool HighSeverity { get; set; }
}
