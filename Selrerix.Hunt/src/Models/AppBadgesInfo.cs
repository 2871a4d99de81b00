/*
 * Holds an overall app badge count together with its grouped badge breakdown.
 */
namespace Selrerix.Hunt.Models;

public class AppBadgesInfo
{
    public int AppBadgeCount { get; set; }

    public BadgeGroup[] BadgeGroups { get; set; }
}
