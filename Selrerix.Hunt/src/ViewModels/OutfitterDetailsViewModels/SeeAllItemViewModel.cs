/*
 * Footer row for a list section, holding a title and the command that opens the full list. Both
 * values are set once.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels
{
    public class SeeAllItemViewModel : ItemViewModel
    {
        private string _title;

        public SeeAllItemViewModel(string title, IMvxAsyncCommand seeAllCommand)
        {
            Title = title;
            SeeAllCommand = seeAllCommand;
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public IMvxAsyncCommand SeeAllCommand { get; private set; }
    }
}
