/*
 * Feedback contract: sync state, save and send an answer, force showing feedback, and reset local
 * state.
 */
using Selrerix.Hunt.Models;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services
{
    public interface IFeedbackService
    {
        Task SyncFeedbackState();

        Task SaveAndSendFeedback(FeedbackAnswer answer);

        void ForceShowFeedback();

        void ResetFeedbackLocalState();
    }
}
