/*
 * Request to run one recurring job, identified by a JobId set through Extend.
 */
namespace Selrerix.Hunt.Commands.RecurringJobs.Support;

public class RunRecurringJobRequest : ISelrerixRequest<VoidResponse>
{
    public string JobId { get; private set; } = null!;

    public void Extend(string jobId)
    {
        JobId = jobId;
    }
}
