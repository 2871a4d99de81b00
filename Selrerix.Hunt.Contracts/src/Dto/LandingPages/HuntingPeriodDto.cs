/*
 * Hunting season section: title, text, and two HuntingMonth values for the full and best periods.
 */
using Selrerix.Hunt.Domain.LandingPages;

namespace Selrerix.Hunt.Dto.LandingPages;

public class HuntingPeriodDto
{
    public string Title { get; set; }
    
    public string Description { get; set; }

    public HuntingMonth HuntingPeriod { get; set; }

    public HuntingMonth BestHuntingPeriod { get; set; }
}
