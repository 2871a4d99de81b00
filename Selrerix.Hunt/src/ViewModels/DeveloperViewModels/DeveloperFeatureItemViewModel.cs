/*
 * Wraps one developer feature value as a list item, with a readable title that Humanizer produces
 * from the enum value, and keeps the raw value for code in the same assembly.
 */
using Selrerix.Hunt.Models;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels
{
    public class DeveloperFeatureItemViewModel: ItemViewModel
    {
        private string _title;
        
        public DeveloperFeatureItemViewModel(DeveloperFeatureType featureType)
        {
            Title = featureType.Humanize();
            FeatureType = featureType;
        }
        
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        internal DeveloperFeatureType FeatureType { get; }
    }
}
