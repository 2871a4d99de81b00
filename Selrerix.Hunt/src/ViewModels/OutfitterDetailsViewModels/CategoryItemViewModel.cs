/*
 * Section header row for the outfitter details list. It holds a title, a flag for whether the "see
 * all" link shows, and the command that link runs. The title and flag are set once, through
 * private setters that raise change notifications.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels
{
    public class CategoryItemViewModel : ItemViewModel
    {
        private string _title;
        private bool _seeAllVisible;
        public CategoryItemViewModel(string title, bool seeAllVisible, IMvxAsyncCommand seeAllCommand)
        {
            Title = title;
            SeeAllVisible = seeAllVisible;
            SeeAllCommand = seeAllCommand;
        }

        /// <summary>
        /// Appends the count to the title and then runs the first constructor. For example,
        /// "Reviews" with 12 items becomes "Reviews (12)".
        /// </summary>
        public CategoryItemViewModel(string title, bool seeAllVisible, int itemsCount, IMvxAsyncCommand seeAllCommand)
            : this($"{title} ({itemsCount})", seeAllVisible, seeAllCommand)
        {
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public bool SeeAllVisible
        {
            get => _seeAllVisible;
            private set => SetProperty(ref _seeAllVisible, value);
        }

        public IMvxAsyncCommand SeeAllCommand { get; private set; }
    }
}
