/*
 * Gives a developer page two commands over the feedback service: one forces the feedback prompt to
 * show, and the other clears the feedback state held on the device.
 */
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels
{
    public class DeveloperFeedbackViewModel: PageViewModel
    {
        private readonly IFeedbackService _feedbackService;

        public DeveloperFeedbackViewModel(IFeedbackService feedbackService)
        {
            _feedbackService = feedbackService;

            ShowFeedbackCommand = new MvxCommand(ShowFeedback);
            ResetFeedbackStateCommand = new MvxCommand(ResetFeedbackState);
        }

        public IMvxCommand ShowFeedbackCommand { get; }

        private void ShowFeedback()
        {
            _feedbackService.ForceShowFeedback();
        }
        
        public IMvxCommand ResetFeedbackStateCommand { get; }

        private void ResetFeedbackState()
        {
            _feedbackService.ResetFeedbackLocalState();
            // The message warns that only local state is cleared; as its text says, the state
            // comes back from the server after the app restarts.
            UserInteraction.ShowInfo("Feedback state reseted. " +
                                     "NOTE: Reset made for local state. After app restart state will be restored from remote server");
        }
    }
}
