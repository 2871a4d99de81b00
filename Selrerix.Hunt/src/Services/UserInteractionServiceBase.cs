/*
 * Provides the shared, platform-independent part of the app's user interaction service. It holds
 * bindable progress and notification state and does file picking and sharing through MAUI
 * Essentials, while dialogs, previews, date pickers and store pages are left abstract for platform
 * subclasses. Progress works as a scope: StartProgress sets the message and flag and returns a
 * disposable whose Dispose calls StopProgress, so callers can wrap work in a using block.
 * Notifications are a type plus a message list that views bind to through property-change events.
 * The three public pickers share one private helper that turns cancellation, missing permission
 * and unsupported hardware into a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Services;
using MvvmCross.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.Services
{
    /// <summary>
    /// Derives from MvxNotifyPropertyChanged so each SetProperty call raises PropertyChanged only
    /// when the value really changes, which lets bound views follow progress and notification
    /// state.
    /// </summary>
    public abstract class UserInteractionServiceBase : MvxNotifyPropertyChanged, IUserInteractionService
    {
        /// <summary>
        /// Handle returned by StartProgress. It keeps no per-call state, so disposing any handle
        /// ends whatever progress is showing, including progress started later with a different
        /// message.
        /// </summary>
        private class UIProgress : IDisposable
        {
            private readonly IUserInteractionService _userInteraction;

            public UIProgress(IUserInteractionService userInteraction)
            {
                _userInteraction = userInteraction;
            }

            public void Dispose()
            {
                _userInteraction.StopProgress();
            }
        }

        public abstract void ShowMessage(string title, string message);

        public abstract Task ShowMessageAsync(string title, string message);

        public abstract Task<bool> ShowContinue(string title, string message, string positiveTitle, string negativeTitle, bool destructive = false);

        public abstract Task<(bool, string)> ShowContinueWithField(string title, string message, string positiveTitle, string negativeTitle, string placeholder, bool destructive = false);

        public abstract Task<int?> ShowMultipleItems(String title, String message, IList<Tuple<String, Boolean>> items);

        public abstract Task<int?> ShowAppThemeDialog(string title, string message, string lightTitle, string darkTitle, string systemTitle);

        public abstract void ShowPreview(string filePath);

        public abstract void ShowPreview(string filePath, IList<string> allFilePaths);

        public abstract Task<TItem> SelectItemFromSmallList<TItem>(IList<TItem> items, TItem preselectedItem, string title, Func<TItem, string>? convertItemToTitle = null);

        public abstract Task<DateTime?> SelectDate(string title, DateTime? preselectedDate = null, DateTime? minDate = null, DateTime? maxDate = null);

        public abstract void OpenStorePage();

        public abstract void OpenStoreReviewPage();

        public abstract void OpenStripeSessionPage(string url);

        private bool _isInProgress;

        public bool IsInProgress
        {
            get { return _isInProgress; }
            set { SetProperty(ref _isInProgress, value); }
        }

        private string _progressMessage;

        public string ProgressMessage
        {
            get { return _progressMessage; }
            set { SetProperty(ref _progressMessage, value); }
        }

        /// <summary>
        /// Starts at None, the same value HideNotification restores, meaning no notification is
        /// shown.
        /// </summary>
        private NotificationType _notificationType = NotificationType.None;

        public NotificationType NotificationType
        {
            get { return _notificationType; }
            set { SetProperty(ref _notificationType, value); }
        }

        /// <summary>
        /// Created once and never replaced, so bindings to NotificationMessasges stay attached
        /// while only its contents change.
        /// </summary>
        private readonly MvxObservableCollection<string> _notificationMessages = new MvxObservableCollection<string>();

        public MvxObservableCollection<string> NotificationMessasges => _notificationMessages;

        /// <summary>
        /// Sets the message before raising the flag, so a view reacting to IsInProgress already
        /// sees the new text. A second call while progress is showing just overwrites the message
        /// and flag.
        /// </summary>
        public virtual IDisposable StartProgress(string message, bool hideStandartProgress = false)
        {
            ProgressMessage = message;
            IsInProgress = true;
            return new UIProgress(this);
        }

        /// <summary>
        /// Clears the flag first, then the message; this is also what disposing the handle from
        /// StartProgress runs.
        /// </summary>
        public virtual void StopProgress()
        {
            IsInProgress = false;
            ProgressMessage = null;
        }

        public virtual void ShowError(params string[] messages)
        {
            ShowNotification(NotificationType.Error, messages);
        }

        public virtual void ShowInfo(params string[] messages)
        {
            ShowNotification(NotificationType.Info, messages);
        }

        /// <summary>
        /// Type and messages are set together. Passing an explicit null array clears the list
        /// instead of failing, e.g. ShowNotification(NotificationType.Info, null) leaves type Info
        /// with no messages.
        /// </summary>
        public virtual void ShowNotification(NotificationType type, params string[] messages)
        {
            NotificationType = type;

            // ReplaceWith swaps out the whole content, so messages from earlier calls don't
            // accumulate.
            if (messages != null)
                NotificationMessasges.ReplaceWith(messages);
            else
                NotificationMessasges.Clear();
        }

        public virtual void HideNotification()
        {
            NotificationType = NotificationType.None;
            NotificationMessasges.Clear();
        }
        

        /// <summary>
        /// Returns null when the user cancels, permission is missing or the feature isn't
        /// available; see the private SelectFile helper.
        /// </summary>
        public virtual async Task<NamedFile?> SelectImage()
        {
            return await SelectFile(async () =>
            {
                var image = await MediaPicker.PickPhotoAsync();
                return image;
            });
        }

        public virtual async Task<NamedFile?> TakePhoto()
        {
            return await SelectFile(async () =>
            {
                var image = await MediaPicker.CapturePhotoAsync();
                return image;
            });
        }

        public virtual async Task<NamedFile?> SelectFile()
        {
            return await SelectFile(async () =>
            {
                // Android filters by MIME type, so several alias types are listed for the same
                // document formats.
                var androidFileTypes = new[]
                    {
                        "image/*",
                        "application/pdf",
                        "application/doc",
                        "application/ms-doc",
                        "application/msword",
                        "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                        "application/excel",
                        "application/vnd.ms-excel",
                        "application/x-excel",
                        "application/x-msexcel",
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                        "application/mspowerpoint",
                        "application/powerpoint",
                        "application/vnd.ms-powerpoint",
                        "application/x-mspowerpoint",
                        "application/vnd.openxmlformats-officedocument.presentationml.presentation"
                    };

                // iOS filters by uniform type identifiers instead of MIME types.
                var iOSFileTypes = new[]
                {
                        "com.adobe.pdf",
                        "public.image",
                        "public.composite-content",
                        "com.microsoft.word.doc",
                        "org.openxmlformats.wordprocessingml.document",
                        "com.microsoft.excel.xls",
                        "org.openxmlformats.spreadsheetml.sheet",
                        "com.microsoft.powerpoint.ppt",
                        "org.openxmlformats.presentationml.presentation"
                };

                // Only iOS and Android get an entry in the platform-to-types map.
                PickOptions pickOptions = new PickOptions
                {
                    FileTypes = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                    {
                        {DevicePlatform.iOS, iOSFileTypes},
                        {DevicePlatform.Android, androidFileTypes}
                    })
                };

                var file = await FilePicker.PickAsync(pickOptions);
                return file;
            });
        }

        public virtual async Task ShareText(string text, string? title)
        {
            await Share.RequestAsync(new ShareTextRequest(text, title));
        }

        /// <summary>
        /// Shares a link through the Uri property of a text request rather than as plain text.
        /// </summary>
        public virtual async Task ShareUri(string uri, string? title)
        {
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = uri,
                Title = title,
            });
        }

        /// <summary>
        /// An empty array shares nothing; one path goes through the single-file request, two or
        /// more through the multiple-files request.
        /// </summary>
        public virtual async Task ShareFile(params string[] filePaths)
        {
            if (filePaths.IsEmpty())
                return;

            if (filePaths.Length == 1)
                await Share.RequestAsync(new ShareFileRequest(new ShareFile(filePaths[0])));
            else
                await Share.RequestAsync(new ShareMultipleFilesRequest(filePaths.Select(x => new ShareFile(x))));
        }

        /// <summary>
        /// Runs the given picker and wraps its FileResult in a NamedFile. A null result, as on
        /// cancel, returns null; PermissionException and FeatureNotSupportedException show an error
        /// notification and also return null, so callers only need a null check. Any other
        /// exception propagates to the caller.
        /// </summary>
        private async Task<NamedFile?> SelectFile(Func<Task<FileResult?>> selectFileFunc)
        {
            FileResult? file;
            try
            {
                file = await selectFileFunc();
                if (file is null)
                    return null;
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

            return new NamedFile(file);
        }
    }
}
