/*
 * Hosts the login screen for LoginViewModel. It pans the window so the focused field stays visible
 * above the keyboard, shows the toolbar with only a back arrow, and colors the status bar. Back
 * and the keyboard's Go action on the password field are passed to the view model's close and
 * login commands.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Core.SplashScreen;

using Google.Android.Material.AppBar;

using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.LoginViewModels;

using MvvmCross.Base;
using Object = Java.Lang.Object;

namespace Selrerix.Hunt.Droid.Views.LoginViews;

[Activity(
    Label = "@string/app_name",
    Theme = "@style/AppTheme",
    LaunchMode=Android.Content.PM.LaunchMode.SingleTop,
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class LoginActivity : Activity<LoginViewModel>, TextView.IOnEditorActionListener
{
    protected override int LayoutResource => Resource.Layout.activity_login;
    
    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        // make edittext focusable with scroll
        Window.SetSoftInputMode(SoftInput.AdjustPan);
        
        InitPasswordEditorAction();
    }

    protected override void SetupToolbar()
    {
        base.SetupToolbar();

        // An empty title leaves only the back arrow in the toolbar.
        SupportActionBar.Title = string.Empty;
        SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back);
    }

    protected override void SetupStatusBar()
    {
        HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.splash_gradient);
    }

    /// <summary>
    /// Base is not called, so back does not finish the activity itself; CloseCommand with false
    /// decides what happens.
    /// </summary>
    public override void OnBackPressed()
    {
        // remove current activity from stack and start main activity
        ViewModel.CloseCommand.Execute(false);
    }
    
    #region Password Editor Actions
    
    private void InitPasswordEditorAction()
    {
        var passwordEditText = FindViewById<AppCompatEditText>(Resource.Id.passwordEditText);
        // The activity itself is the listener, so OnEditorAction below receives this field's
        // keyboard actions.
        passwordEditText.SetOnEditorActionListener(this);
    }
    
    /// <summary>
    /// Only the Go action submits the login; returning false for any other action leaves it to the
    /// default handling.
    /// </summary>
    public bool OnEditorAction(TextView? v, [Android.Runtime.GeneratedEnum] ImeAction actionId, KeyEvent? e)
    {
        if (actionId == ImeAction.Go)
            ViewModel.LoginCommand.Execute();
        else
            return false;
        // Returning true marks Go as handled.
        return true;
    }
    
    #endregion
}
