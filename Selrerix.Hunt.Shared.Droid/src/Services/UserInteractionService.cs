/*
 * Implements the shared user-interaction service with Android dialogs, pickers and outside
 * activities. Most methods post their UI work to the application's synchronization context and use
 * the MvvmCross top activity as it is when that work runs. If no AppCompat activity is on top
 * then, the work is dropped, or the returned task is cancelled. Methods that wait for an answer
 * hand back a TaskCompletionSource task, which button handlers or cancel listeners complete with
 * the user's choice. The progress and notification dialogs are kept in fields so later stop and
 * hide calls can close them.
 */
using System;
using Android.Webkit;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Shared.Droid.Views;
using Google.Android.Material.Dialog;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters;
using Java.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Hunt.Models;
using Android.Media;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using AppCompatActivity = AndroidX.AppCompat.App.AppCompatActivity;
using Android.App;
using Android.Content;
using Android.Widget;
using Java.IO;

namespace Selrerix.Hunt.Shared.Droid.Services;

public class UserInteractionService : UserInteractionServiceBase
{
    /// <summary>
    /// Only the latest progress and notification dialogs are tracked; a new progress dialog
    /// dismisses the previous one, while a new notification overwrites the reference, so only the
    /// newest notification can be dismissed.
    /// </summary>
    private ProgressDialogFragment _currentProgressDialog;
    private NotificationDialog _currentNotificationDialog;

    private readonly IMvxAndroidCurrentTopActivity _topActivityService;
    /// <summary>
    /// Null both when nothing is on top and when the top activity is not an AppCompatActivity,
    /// which is why posted work checks it before building a dialog.
    /// </summary>
    private AppCompatActivity CurrentActivity => _topActivityService.Activity as AppCompatActivity;

    public UserInteractionService(IMvxAndroidCurrentTopActivity topActivityService)
    {
        _topActivityService = topActivityService;
    }

    public override IDisposable StartProgress(string message, bool hideStandartProgress = false)
    {
        // The base call runs first and its disposable is returned as is; the Android dialog is an
        // extra visual layer added only when hideStandartProgress is false.
        var result = base.StartProgress(message, hideStandartProgress);
        if (!hideStandartProgress)
        {
            // Posting moves dialog creation onto the UI thread, so callers on any thread can start
            // progress; the dialog is tied to whichever activity is on top when the post runs.
            Application.SynchronizationContext.Post(_ =>
            {
                if (CurrentActivity == null)
                    return;

                // Dismissing with state loss allowed avoids an exception when the activity has
                // already saved its state, and closing the previous dialog keeps one progress
                // overlay on screen.
                _currentProgressDialog?.DismissAllowingStateLoss();
                _currentProgressDialog = ProgressDialogFragment.NewInstance(message);
                _currentProgressDialog.Show(CurrentActivity.SupportFragmentManager, "ProgressDialogFragment");
            }, null);
        }

        return result;
    }

    public override void StopProgress()
    {
        base.StopProgress();
        // Posted through the same queue as the show step, so a stop issued right after a start
        // runs after that dialog was created and finds it in the field.
        Application.SynchronizationContext.Post(_ =>
        {
            // If no dialog was created, for example because no activity was on top at start,
            // stopping only runs the base logic.
            if (_currentProgressDialog == null)
                return;

            _currentProgressDialog.DismissAllowingStateLoss();
            _currentProgressDialog = null;
        }, null);
    }

    public override void ShowNotification(NotificationType type, params string[] messages)
    {
        base.ShowNotification(type, messages);
        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
                return;

            // The dialog binds to the activity on top when the post runs; the type is applied
            // before the messages, and both are set before the sheet is shown.
            _currentNotificationDialog = new NotificationDialog(CurrentActivity);
            _currentNotificationDialog.UpdateType(type);
            _currentNotificationDialog.SetMessages(messages);
            _currentNotificationDialog.Show();
        }, null);
    }

    public override void HideNotification()
    {
        base.HideNotification();
        Application.SynchronizationContext.Post(_ =>
        {
            // A hide with no tracked notification, or one already hidden, does nothing beyond the
            // base call.
            if (_currentNotificationDialog == null)
                return;

            _currentNotificationDialog.Dismiss();
            _currentNotificationDialog = null;
        }, null);
    }

    public override void ShowMessage(string title, string message)
    {
        // Unlike the async variant, this returns before the alert appears and leaves the alert
        // cancelable, so back or an outside tap also closes it.
        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
                return;

            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton("Close", (sender, args) => { })
                .SetCancelable(true)
                .Show();
        }, null);
    }

    public override Task ShowMessageAsync(string title, string message)
    {
        // If no activity is on top the task is cancelled.
        var tcs = new TaskCompletionSource<bool>();

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // The alert cannot be cancelled, so only the Close button completes the task; back
            // presses and outside taps leave the caller waiting.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton("Close", (sender, args) => { tcs.TrySetResult(true); })
                .SetCancelable(false)
                .Show();
        }, null);

        return tcs.Task;
    }

    public override Task<bool> ShowContinue(string title, string message, string positiveTitle, string negativeTitle, bool destructive = false)
    {
        var tcs = new TaskCompletionSource<bool>();

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // The positive button resolves true and the negative false; being non-cancelable, the
            // dialog has no third outcome once shown.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(positiveTitle, (sender, args) => { tcs.TrySetResult(true); })
                .SetNegativeButton(negativeTitle, (sender, args) => { tcs.TrySetResult(false); })
                .SetCancelable(false)
                .Show();
        }, null);

        return tcs.Task;
    }

    public override Task<(bool, string)> ShowContinueWithField(string title, string message, string positiveTitle, string negativeTitle, string placeholder, bool destructive = false)
    {
        var tcs = new TaskCompletionSource<(bool, string)>();

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // The input is wrapped in a FrameLayout so its left and right margins, taken from the
            // AppCompat dialog padding, have a parent layout to apply them.
            var editText = new EditText(CurrentActivity);
            editText.Hint = placeholder;

            var paddingLayout = new FrameLayout(CurrentActivity);
            var paddingLayoutParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.WrapContent);
            paddingLayoutParams.LeftMargin = CurrentActivity.Resources.GetDimensionPixelSize(_Microsoft.Android.Resource.Designer.Resource.Dimension.abc_dialog_padding_material);
            paddingLayoutParams.RightMargin = paddingLayoutParams.LeftMargin;
            editText.LayoutParameters = paddingLayoutParams;
            paddingLayout.AddView(editText);

            // Both buttons return the typed text alongside the flag, so a caller gets what was
            // entered even when the user picks the negative button.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetMessage(message)
                .SetView(paddingLayout)
                .SetPositiveButton(positiveTitle, (sender, args) => { tcs.TrySetResult((true, editText.Text)); })
                .SetNegativeButton(negativeTitle, (sender, args) => { tcs.TrySetResult((false, editText.Text)); })
                .SetCancelable(false)
                .Show();
        }, null);

        return tcs.Task;
    }

    public override Task<int?> ShowMultipleItems(string title, string message, IList<Tuple<string, bool>> items)
    {
        var tcs = new TaskCompletionSource<int?>();

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // Tapping an item resolves its zero-based index, e.g. titles A, B, C and a tap on C
            // gives 2; a back press or outside tap resolves null through the cancel listener
            // instead of cancelling the task.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetView(string.IsNullOrEmpty(message) ? null : new TextView(CurrentActivity) { Text = message })
                .SetItems(items.Select(x => x.Item1).ToArray(), (s, e) => tcs.TrySetResult(e.Which))
                .SetCancelable(true)
                .SetOnCancelListener(new DialogCancelListener(() => tcs.TrySetResult(null)))
                .Show();
        }, null);

        return tcs.Task;
    }

    public override Task<int?> ShowAppThemeDialog(string title, string message, string lightTitle, string darkTitle, string systemTitle)
    {
        var tcs = new TaskCompletionSource<int?>();

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // Light maps to 0, dark to 1 and system to 2; the dialog is not cancelable, so in
            // normal use one of these buttons ends it.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(lightTitle, (s, e) => tcs.TrySetResult(0))
                .SetNegativeButton(darkTitle, (s, e) => tcs.TrySetResult(1))
                .SetNeutralButton(systemTitle, (s, e) => tcs.TrySetResult(2))
                .SetCancelable(false)
                .SetOnCancelListener(new DialogCancelListener(() => tcs.TrySetResult(null)))
                .Show();
        }, null);

        return tcs.Task;
    }

    public override void ShowPreview(string filePath)
    {
        // The file is exposed through the FileProvider authority as a content URI, so the viewing
        // app reads it under a temporary grant instead of a raw path.
        Java.IO.File file = new Java.IO.File(filePath);

        //https://developer.android.com/training/secure-file-sharing/share-file#GrantPermissions
        Android.Net.Uri uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Android.App.Application.Context, "com.torrotix.selrerix.prod.fileprovider", file);
        // The wildcard type stays when the extension lookup returns null; otherwise the extension
        // is mapped, e.g. report.pdf gives pdf and then application/pdf.
        string fileMimeType = "*/*";
        string extension = MimeTypeMap.GetFileExtensionFromUrl(filePath);
        if (extension != null)
            fileMimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

        var intent = new Android.Content.Intent();
        intent.SetAction(Android.Content.Intent.ActionView);
        intent.SetDataAndType(uri, fileMimeType);
        // Without this flag the receiving app could not open the content URI.
        intent.AddFlags(ActivityFlags.GrantReadUriPermission);

        try
        {
            // Any failure to start a viewer, such as no app handling the type, ends in an error
            // message rather than an exception for the caller.
            CurrentActivity.StartActivity(intent);
        }
        catch
        {
            ShowError("Could't open file.");
        }
    }

    public override void ShowPreview(string filePath, IList<string> allFilePaths)
    {
        // Opens only the given file, through the single-file overload.
        ShowPreview(filePath);
    }

    public override Task<TItem> SelectItemFromSmallList<TItem>(IList<TItem> items, TItem preselectedItem, string title, Func<TItem, string> convertItemToTitle = null)
    {
        var tcs = new TaskCompletionSource<TItem>();

        // Titles are built once, before posting, from convertItemToTitle when it is given,
        // otherwise from ToString.
        var chooseItems = items.Select(x => convertItemToTitle != null ? convertItemToTitle(x) : x.ToString()).ToArray();
        // A preselected item not in the list gives -1, so nothing is checked at first, and
        // confirming without a choice then resolves to the default value.
        var preselectedIndex = preselectedItem != null ? items.IndexOf(preselectedItem) : 0;
        // The click handler captures this variable and updates it on each radio tap, so Select
        // returns the last tapped item; e.g. preselected index 2, taps on 0 then 1, then Select
        // gives items[1]. A null preselected item checks the first entry.
        int selectedIndex = preselectedIndex;

        Application.SynchronizationContext.Post(_ =>
        {
            if (CurrentActivity == null)
            {
                tcs.TrySetCanceled();
                return;
            }

            // Cancel resolves to default instead of cancelling the task, so callers can tell a
            // cancel from a choice only by the value.
            var alert = new AlertDialog.Builder(CurrentActivity, Resource.Style.AppTheme_AlertDialog)
                .SetTitle(title)
                .SetSingleChoiceItems(chooseItems, preselectedIndex, (sender, e) => selectedIndex = e.Which)
                .SetPositiveButton(ResourceHelper.GetResourceString(Resource.String.select), (sender, e) => tcs.TrySetResult(selectedIndex >= 0 ? items.ElementAt(selectedIndex) : default))
                .SetNegativeButton(ResourceHelper.GetResourceString(Resource.String.cancel), (sender, e) => tcs.TrySetResult(default))
                .SetCancelable(false)
                .Show();
        }, null);

        return tcs.Task;
    }

    public override Task<DateTime?> SelectDate(string title, DateTime? preselectedDate = null, DateTime? minDate = null, DateTime? maxDate = null)
    {
        // Unlike the other dialogs, this picker is built and shown directly on the calling thread,
        // not posted, so the caller is expected to be on the UI thread with an activity on top.
        var tcs = new TaskCompletionSource<DateTime?>();

        Android.App.DatePickerDialog datePickerDialog;
        DateTime initialDate = preselectedDate ?? DateTime.Now;
        // Android months are zero-based, hence Month - 1; e.g. 15 March becomes year, 2, 15. The
        // DateSet argument here is empty because the result comes through the named handlers
        // below.
        datePickerDialog = new Android.App.DatePickerDialog(CurrentActivity, Resource.Style.AppTheme_DatePickerDialog, (s, e) =>
        {
            //DateSet callback. Not used here.
        }, initialDate.Year, initialDate.Month - 1, initialDate.Day);

        datePickerDialog.SetTitle(title);

        if (minDate != null)
            datePickerDialog.DatePicker.MinDate = (long)(minDate.Value - new DateTime(1970, 1, 1)).TotalMilliseconds;
        if (maxDate != null)
            datePickerDialog.DatePicker.MaxDate = (long)(maxDate.Value - new DateTime(1970, 1, 1)).TotalMilliseconds;

        // Named local functions are used so each can unsubscribe both handlers once either fires,
        // leaving the task completed once.
        datePickerDialog.DateSet += OnDateSet;
        datePickerDialog.CancelEvent += OnCancel;

        datePickerDialog.Show();

        return tcs.Task;

        void OnDateSet(object sender, Android.App.DatePickerDialog.DateSetEventArgs e)
        {
            datePickerDialog.DateSet -= OnDateSet;
            datePickerDialog.CancelEvent -= OnCancel;

            tcs.TrySetResult(e.Date);
        }

        void OnCancel(object sender, EventArgs e)
        {
            datePickerDialog.DateSet -= OnDateSet;
            datePickerDialog.CancelEvent -= OnCancel;

            // Cancelling yields a null date rather than a cancelled task.
            tcs.TrySetResult(null);
        }
    }

    public override async Task<NamedFile> TakePhoto()
    {
        // Permission is requested only when the current status is not Granted; a refusal at either
        // step shows an error and returns null.
        var permissionStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
        if (permissionStatus != PermissionStatus.Granted)
        {
            permissionStatus = await Permissions.RequestAsync<Permissions.Camera>();
            if (permissionStatus != PermissionStatus.Granted)
            {
                ShowError("Permission is not granted. Please check app settings.");
                return null;
            }
        }

        Microsoft.Maui.Storage.FileResult file;
        try
        {
            file = await MediaPicker.CapturePhotoAsync();
            if (file == null)
            {
                //Cancelled
                return null;
            }
        }
        catch (PermissionException)
        {
            ShowError("Permission is not granted. Please check app settings.");
            return null;
        }
        catch (FeatureNotSupportedException)
        {
            ShowError("Feature is not supported on your device.");
            return null;
        }

        // Only the captured file's path is kept, and a new FileResult built from it backs the
        // attachment.
        var attachment = new NamedFile(new Microsoft.Maui.Storage.FileResult(file.FullPath));
        return attachment;
    }

    public override void OpenStorePage()
    {
        // The market scheme targets an installed store app, and the https form is the browser
        // fallback; both carry this app's package id.
        var uri = GetStoreUrl($"market://details");
        var fallbackUri = GetStoreUrl($"https://play.google.com/store/apps/details");
        try
        {
            // ResolveActivity returning null means no installed app handles the market link, so
            // the web page opens instead; a resolved app that still fails to start is covered by
            // the catch.
            if (uri.ResolveActivity(Android.App.Application.Context.PackageManager) != null)
                CurrentActivity.StartActivity(uri);
            else
                CurrentActivity.StartActivity(fallbackUri);
        }
        catch (ActivityNotFoundException)
        {
            CurrentActivity.StartActivity(fallbackUri);
        }
    }

    public override void OpenStoreReviewPage()
    {
        OpenStorePage();
    }

    public override void OpenStripeSessionPage(string url)
    {
        // The URL opens in whatever app handles ACTION_VIEW for it; no fallback is attempted if
        // none does.
        var uri = Android.Net.Uri.Parse(url);
        Intent intent = new Intent(Intent.ActionView, uri);
        CurrentActivity.StartActivity(intent);
    }

    internal static Intent GetStoreUrl(string url)
    {
        var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url + "?id=" + Android.App.Application.Context.PackageName));
        var flags = ActivityFlags.NoHistory | ActivityFlags.MultipleTask | ActivityFlags.NewDocument;
        intent.AddFlags(flags);
        return intent;
    }

    /// <summary>
    /// Adapts a .NET callback to Android's cancel listener; deriving from Java.Lang.Object lets
    /// Android hold and call it.
    /// </summary>
    class DialogCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
    {
        readonly Action _cancelAction;

        public DialogCancelListener(Action cancelAction)
        {
            _cancelAction = cancelAction;
        }

        public void OnCancel(IDialogInterface dialog)
        {
            _cancelAction?.Invoke();
        }
    }
}
