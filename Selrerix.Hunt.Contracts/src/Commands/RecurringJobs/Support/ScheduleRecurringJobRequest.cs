/*
 * Schedules a job by a JobId from Extend, with a cron expression supplied as input.
 */
namespace Selrerix.Hunt.Commands.RecurringJobs.Support;

public class ScheduleRecurringJobRequest : ISelrerixRequest<VoidResponse>
{
    public string JobId { get; private set; } = null!;
    public string CronExpression { get; set; }

    public void Extend(string jobId)
    {
        JobId = jobId;
    }
}
