/*
 * Builds the developer menu. Initialize appends six feature entries to FeatureItems in a fixed
 * order, without clearing the collection first. Selecting an entry navigates to the matching
 * developer page. For log sharing, it instead passes the files in the configured logs folder to
 * the share action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Hunt.ViewModels.UpdateAppViewModels;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels;

public class DeveloperListViewModel : PageViewModel
{
    private IConfigurationService _configurationService;
    
    public MvxObservableCollection<DeveloperFeatureItemViewModel> FeatureItems { get; } = new();
    
    public DeveloperListViewModel(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
        SelectFeatureCommand = CreateAsyncCommand<DeveloperFeatureItemViewModel>(nameof(SelectFeatureCommand), SelectFeature);
    }

    public override Task Initialize()
    {
        InitializeFeatures();
        return base.Initialize();
    }

    public IMvxAsyncCommand<DeveloperFeatureItemViewModel> SelectFeatureCommand { get; }

    /// <summary>
    /// A feature type with no case in this switch does nothing.
    /// </summary>
    async Task SelectFeature(DeveloperFeatureItemViewModel item)
    {
        switch (item.FeatureType)
        {
            case DeveloperFeatureType.Feedback:
                await NavigationService.Navigate<DeveloperFeedbackViewModel>();
                break;
            case DeveloperFeatureType.AppUpdate:
                await NavigationService.Navigate<UpdateAppViewModel>();
                break;
            case DeveloperFeatureType.Analytics:
                await NavigationService.Navigate<DeveloperAnalyticsViewModel>();
                break;
            case DeveloperFeatureType.Biometrics:
                await NavigationService.Navigate<DeveloperBiometricsViewModel>();
                break;
            case DeveloperFeatureType.Notifications:
                await NavigationService.Navigate<DeveloperNotificationsViewModel>();
                break;
            case DeveloperFeatureType.ShareLogs:
                // Directory.GetFiles returns only the files at the top level of the logs folder,
                // not those in subfolders. It throws if the folder does not exist.
                await UserInteraction.ShareFile(Directory.GetFiles(_configurationService.LogsFolderPath));
                break;
        }
    }

    void InitializeFeatures()
    {
        // The order of this array is the order of the entries in the list.
        FeatureItems.AddRange(new[]
        {
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.Feedback),
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.AppUpdate),
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.Analytics),
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.Biometrics),
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.Notifications),
            new DeveloperFeatureItemViewModel(DeveloperFeatureType.ShareLogs),
        });
    }
}
