/*
 * Handles the user's answer to the feedback prompt. Each of the three commands passes its
 * FeedbackAnswer to one shared method, which starts sending the answer and then closes the page
 * with an event that carries it.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Extensions;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.FeedbackViewModels
{
    public class FeedbackViewModel: PageViewModel
    {
        private readonly IFeedbackService _feedbackService;
        
        public FeedbackViewModel(IFeedbackService feedbackService)
        {
            _feedbackService = feedbackService;
            
            LikeCommand = CreateAsyncCommand(Like);
            DislikeCommand = CreateAsyncCommand(Dislike);
            IgnoreCommand = CreateAsyncCommand(Ignore);
        }
        
        public IMvxAsyncCommand LikeCommand { get; private set; }
        
        private async Task Like()
        {
            await ProcessAnswer(FeedbackAnswer.Liked);
        }
        
        public IMvxAsyncCommand DislikeCommand { get; private set; }
        
        private async Task Dislike()
        {
            await ProcessAnswer(FeedbackAnswer.Disliked);
        }
        
        public IMvxAsyncCommand IgnoreCommand { get; private set; }
        
        private async Task Ignore()
        {
            await ProcessAnswer(FeedbackAnswer.Ignored);
        }
        
        private async Task ProcessAnswer(FeedbackAnswer answer)
        {
            // The send is started but not awaited, so the page closes without waiting for the save
            // and send to finish.
            _feedbackService.SaveAndSendFeedback(answer).HandleException();
            var closeEvent = new FeedbackAnsweredEvent(this, answer);
            // The event holds this page and the answer, so whoever receives it can tell liked,
            // disliked and ignored apart.
            await CloseWithEvent(closeEvent);
        }
    }
}
