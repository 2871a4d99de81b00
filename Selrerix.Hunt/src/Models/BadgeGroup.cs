/*
 * Groups badges of one kind; TotalCount is stored separately, not computed from Badges.
 */
namespace Selrerix.Hunt.Models;

public class BadgeGroup
{
    public int TotalCount { get; set; }

    public BadgeGroupType Type { get; set; }

    public Badge[] Badges { get; set; }

    public bool HighSeverity { get; set; }
}
