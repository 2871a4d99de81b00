/*
 * Declares the user-facing interaction contract: observable progress state with a message, a
 * notification type with a bindable list of messages, modal dialogs that return the user's choice,
 * pickers for dates, list items, images, photos and files, file previews, store and payment pages,
 * and sharing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using MvvmCross.ViewModels;

using NotificationType = Selrerix.Hunt.Services.NotificationType;

namespace Selrerix.Hunt.Services
{
    public interface IUserInteractionService
    {
        bool IsInProgress { get; }

        string ProgressMessage { get; }

        NotificationType NotificationType { get; }

        MvxObservableCollection<string> NotificationMessasges { get; }

        /// <summary>
        /// Returns an IDisposable, while StopProgress is also declared as a separate explicit call.
        /// </summary>
        IDisposable StartProgress(string message, bool hideStandartProgress = false);

        void StopProgress();

        void ShowError(params string[] messages);

        void ShowInfo(params string[] messages);

        void HideNotification();

        void ShowMessage(string title, string message);

        Task ShowMessageAsync(string title, string message);

        Task<bool> ShowContinue(string title, string message, string positiveTitle, string negativeTitle,
            bool destructive = false);

        /// <summary>
        /// The tuple reports whether the user accepted and the entered text, which is nullable.
        /// </summary>
        Task<(bool Accepted, string? Value)> ShowContinueWithField(string title, string message, string positiveTitle, string negativeTitle,
            string placeholder, bool destructive = false);

        /// <summary>
        /// Each item pairs a title with a flag; the result is a nullable index, so no choice can be
        /// reported as null.
        /// </summary>
        Task<int?> ShowMultipleItems(string title, string message, IList<Tuple<string, bool>> items);

        Task<int?> ShowAppThemeDialog(string title, string message, string lightTitle, string darkTitle, string systemTitle);

        void ShowPreview(string filePath);

        void ShowPreview(string filePath, IList<string> allFilePaths);

        /// <summary>
        /// The title converter is optional and defaults to null.
        /// </summary>
        Task<TItem> SelectItemFromSmallList<TItem>(IList<TItem> items, TItem preselectedItem, string title,
            Func<TItem, string> convertItemToTitle = null);

        Task<DateTime?> SelectDate(string title, DateTime? preselectedDate = null, DateTime? minDate = null,
            DateTime? maxDate = null);

        Task<Models.NamedFile> SelectImage();

        Task<Models.NamedFile> TakePhoto();

        Task<Models.NamedFile> SelectFile();

        void OpenStorePage();
        void OpenStoreReviewPage();

        void OpenStripeSessionPage(string url);

        Task ShareText(string text, string title);
        Task ShareUri(string uri, string title);
        Task ShareFile(params string[] filePaths);
    }
}
