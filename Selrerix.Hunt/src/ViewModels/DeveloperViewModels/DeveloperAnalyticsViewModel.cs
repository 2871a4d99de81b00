/*
 * Shows a developer page with one command that flips the analytics service between enabled and
 * disabled, keeping a button title in step with the service state. The title is set once on
 * Initialize and again after every toggle.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels
{
    public class DeveloperAnalyticsViewModel: PageViewModel
    {
        private readonly IAnalyticsService _analyticsService;
        private string _toggleTitle;

        public DeveloperAnalyticsViewModel(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
            
            ToggleAnalyticsCommand = new MvxCommand(ToggleAnalytics);
        }
        
        /// <summary>
        /// Names the action the next toggle will perform, so it reads "Disable analytics" while
        /// analytics is on.
        /// </summary>
        public string ToggleTitle
        {
            get => _toggleTitle;
            private set => SetProperty(ref _toggleTitle, value);
        }
        
        public override Task Initialize()
        {
            UpdateToggleTitle();
            
            return base.Initialize();
        }
        
        public IMvxCommand ToggleAnalyticsCommand { get; }

        private void ToggleAnalytics()
        {
            if (_analyticsService.IsEnabled)
                _analyticsService.Disable();
            else
                _analyticsService.Enable();

            UpdateToggleTitle();
        }
        
        private void UpdateToggleTitle()
        {
            ToggleTitle = _analyticsService.IsEnabled ? "Disable analytics" : "Enable analytics";
        }
    }
}
