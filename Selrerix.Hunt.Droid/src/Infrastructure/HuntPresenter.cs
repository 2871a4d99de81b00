/*
 * Customizes MvvmCross Android navigation. Show sends child or push-notification requests for
 * SearchHuntsViewModel straight to SearchHuntsActivity, and ShowActivity finishes a
 * PincodeActivity that was on top. Close replaces normal closing for login, success and
 * booking-detail view models by relaunching MainActivity or LoginActivity with clear-top. The
 * lifetime listener remembers the last MainActivity created, and the two presentation hint
 * handlers switch or select tabs on it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using AndroidX.AppCompat.App;

using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.Droid.Views.MainViews;
using Selrerix.Hunt.Droid.Views.HuntSearchViews;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Mobile.Infrastructure;

using MvvmCross;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

using ActivityFlags = Android.Content.ActivityFlags;
using AndroidApp = Android.App.Application;
using AndroidIntent = Android.Content.Intent;
using Selrerix.Hunt.Droid.Views.SignupViews;
using Selrerix.Hunt.Droid.Views.LoginViews;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;

namespace Selrerix.Hunt.Droid.Infrastructure;

public class HuntPresenter : MvxAndroidViewPresenter
{
    /// <summary>
    /// Set when a MainActivity reaches OnCreate and null until then; SelectTab returns false in
    /// that case.
    /// </summary>
    public MainActivity MainRootActivity { get; private set; }
    public HuntPresenter() : base(null)
    {
        // The base presenter dispatches these hints when a view model sends them through
        // ChangePresentation.
        AddPresentationHintHandler<SwitchTabsPresentationHint>(hint => SwitchTabs(hint.TabViewModelTypes));
        AddPresentationHintHandler<SelectTabPresentationHint>(hint => SelectTab(hint.TabViewModelType));
    }

    #region Override Methods

    public override async Task<bool> Show(MvxViewModelRequest request)
    {
        // Only these two navigation modes skip attribute-based presentation; any other
        // SearchHuntsViewModel request goes through base.Show.
        if (request.ViewModelType == typeof(SearchHuntsViewModel) &&
            (request.ContainsNavigationMode(PresentationNavigationMode.Child) || request.ContainsNavigationMode(PresentationNavigationMode.PushNotification)))
        {
            var searchHuntIntent = new AndroidIntent(AndroidApp.Context, typeof(SearchHuntsActivity));

            // Copies the extras MvvmCross would put on its own intent, so SearchHuntsActivity
            // still receives the request data while the target class stays fixed.
            searchHuntIntent.ReplaceExtras(CreateIntentForRequest(request).Extras);
            CurrentActivity.StartActivity(searchHuntIntent);

            return true;
        }

        return await base.Show(request);
    }

    protected override async Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
    {
        // Captured before the base call so the check below refers to the activity that was on top
        // when navigation began.
        var topActivity = CurrentActivity;
        var result = await base.ShowActivity(view, attribute, request);

        // Finishing the PIN screen after navigating away means Back cannot return to it.
        if (topActivity is PincodeActivity)
        {
            topActivity.Finish();
        }

        return result;
    }

    protected override Task<bool> ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
    {
        try
        {
            // Only exceptions thrown synchronously by the base are caught; a faulted task returned
            // by the base is passed through unchanged.
            return base.ShowDialogFragment(view, attribute, request);
        }
        catch
        {
            return Task.FromResult(false);
        }
    }

    protected override void ActivityLifetimeListenerOnActivityChanged(object sender, MvxActivityEventArgs e)
    {
        base.ActivityLifetimeListenerOnActivityChanged(sender, e);

        if (e.ActivityState == MvxActivityState.OnCreate)
        {
            if (e.Activity is MainActivity mainActivity)
            {
                MainRootActivity = mainActivity;
            }
        }
    }

    public override async Task<bool> Close(IMvxViewModel viewModel)
    {
        // Closing login from the method-selection or PIN screen brings MainActivity forward with
        // NewTask and ClearTop instead of popping. From other activities it falls through to the
        // checks below.
        if (viewModel is LoginViewModel)
        {
            if (CurrentActivity is SelectMethodActivity || CurrentActivity is PincodeActivity)
            {
                var intent = new AndroidIntent(AndroidApp.Context, typeof(MainActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddFlags(ActivityFlags.ClearTop);

                CurrentActivity.StartActivity(intent);

                return true;
            }
        }

        if (viewModel is SuccessViewModel successViewModel)
        {
            var intent = new AndroidIntent(AndroidApp.Context, typeof(MainActivity));

            // ChangePassword and ResetPassword lead to LoginActivity; every other success type
            // leads to MainActivity.
            if (successViewModel.Type == SuccessViewType.ChangePassword || successViewModel.Type == SuccessViewType.ResetPassword)
            {
                intent = new AndroidIntent(AndroidApp.Context, typeof(LoginActivity));
            }

            intent.AddFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.ClearTop);

            CurrentActivity.StartActivity(intent);

            return true;
        }
        // Applies only when the details were opened with FromBooking set; otherwise closing is
        // normal.
        if (viewModel is HunterBookingDetailsViewModel bookingDetailsViewModel && bookingDetailsViewModel.FromBooking)
        {
            var intent = new AndroidIntent(AndroidApp.Context, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.ClearTop);

            CurrentActivity.StartActivity(intent);

            return true;
        }

        return await base.Close(viewModel);
    }

    #endregion

    #region Private Methods

    private Task<bool> SwitchTabs(Type[] tabViewModelTypes)
    {
        // The view types array lines up by index with the view model types, and holds null entries
        // when ViewsContainer is null.
        var mainHomeTabsTypes = tabViewModelTypes.Select(x => ViewsContainer?.GetViewType(x)).ToArray();

        // Requires that a MainActivity has already been created.
        MainRootActivity.SwitchNavigation(tabViewModelTypes, mainHomeTabsTypes);

        return Task.FromResult(true);
    }

    private Task<bool> SelectTab(Type tabViewModelType)
    {
        if (MainRootActivity == null || CurrentActivity == null)
        {
            return Task.FromResult(false);
        }

        // When another activity is on top, MainActivity is brought forward. The tab is then
        // selected on the stored instance without waiting for that launch.
        if (CurrentActivity != MainRootActivity)
        {
            var intent = new AndroidIntent(AndroidApp.Context, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.ClearTop);

            CurrentActivity.StartActivity(intent);
        }

        MainRootActivity.SelectTab(tabViewModelType);

        return Task.FromResult(true);
    }

    #endregion
}
