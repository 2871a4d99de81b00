/*
 * Carries no data; the request type alone identifies the job.
 */
namespace Selrerix.Hunt.Commands.Jobs
{
    public class UpdateDisposableEmailsRequest : ISelrerixRequest<VoidResponse>
    {
    }
}
