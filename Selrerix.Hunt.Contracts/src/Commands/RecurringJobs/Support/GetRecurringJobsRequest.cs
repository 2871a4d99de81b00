/*
 * Fieldless request whose response lists recurring job names as plain strings.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.RecurringJobs.Support;

public class GetRecurringJobsRequest : ISelrerixRequest<GetRecurringJobsResponse>
{
}

public class GetRecurringJobsResponse : ISelrerixResponse
{
    public IList<string> JobNames { get; set; } = null!;
}
