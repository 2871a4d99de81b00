/*
 * Declares three events through which an activity publishes launch results, permission results and
 * options-menu selections to subscribers.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Java.Lang;
using Serilog;

namespace Selrerix.Mobile.Droid.Infrastructure;

public interface IActivityEventsListener
{
    event EventHandler<ActivityResultEventArgs> ActivityResult;
    event EventHandler<PermissionsResultEventArgs> RequestPermissionsResult;
    event EventHandler<OptionsItemEventArgs> OptionsItemSelected;
}
