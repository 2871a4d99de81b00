/*
 * Base for a titled carousel of item view models that loads its items through a subclass's
 * FetchItems and tracks loading, empty and error states in a DataStateViewModel. The page creates
 * the update command, and the panel's retry command runs the same loader. After each load, the
 * count, visibility and "show all" flags are set from the fetch result.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public abstract class CarouselCollectionViewModel<TItemViewModel> : MvxViewModel
        where TItemViewModel : ItemViewModel
    {
        private string _title;
        private int _itemsCount;
        private int? _itemsLimit;
        private bool _isVisible;
        private bool _showAllItems;

        /// <summary>
        /// Both UpdateItemsCommand and the panel's ErrorCommand run UpdateItems, so a retry after
        /// an error reloads in the same way as a normal update.
        /// </summary>
        public CarouselCollectionViewModel(PageViewModel page, string title, IMvxAsyncCommand<TItemViewModel> selectItemCommand)
        {
            Title = title;
            SelectItemCommand = selectItemCommand;

            UpdateItemsCommand = page.CreateAsyncCommand(nameof(UpdateItemsCommand), UpdateItems);

            DataCarouselPanel = new DataStateViewModel();
            DataCarouselPanel.ErrorCommand = page.CreateAsyncCommand(nameof(DataCarouselPanel.ErrorCommand), UpdateItems);
        }

        /// <summary>
        /// Only this constructor sets ItemsLimit, and ShowAllItems can become true only when it has
        /// been set.
        /// </summary>
        public CarouselCollectionViewModel(PageViewModel page, string title, IMvxAsyncCommand<TItemViewModel> selectItemCommand, IMvxAsyncCommand showAllItemsCommand, int itemsLimit)
            : this(page, title, selectItemCommand)
        {
            ShowAllItemsCommand = showAllItemsCommand;
            ItemsLimit = itemsLimit;
        }

        public virtual String Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public virtual int ItemsCount
        {
            get => _itemsCount;
            private set => SetProperty(ref _itemsCount, value);
        }

        public virtual int? ItemsLimit
        {
            get => _itemsLimit;
            private set => SetProperty(ref _itemsLimit, value);
        }

        public virtual Boolean IsVisible
        {
            get => _isVisible;
            private set => SetProperty(ref _isVisible, value);
        }

        public virtual Boolean ShowAllItems
        {
            get => _showAllItems;
            private set => SetProperty(ref _showAllItems, value);
        }

        public MvxObservableCollection<TItemViewModel> Items { get; } = new MvxObservableCollection<TItemViewModel>();

        public DataStateViewModel DataCarouselPanel { get; private set; }

        public IMvxAsyncCommand<TItemViewModel> SelectItemCommand { get; private set; }

        public IMvxAsyncCommand ShowAllItemsCommand { get; private set; }

        public IMvxAsyncCommand UpdateItemsCommand { get; private set; }

        /// <summary>
        /// Subclasses supply the items together with the total count and the empty, no-match and
        /// full flags that UpdateItems reads.
        /// </summary>
        protected abstract Task<CorouselItemsFetchResult<TItemViewModel>> FetchItems();

        /// <summary>
        /// Marks the panel as reloading, fetches items, then sets the flags and items; the finally
        /// block always clears reloading, whether the fetch succeeds or fails.
        /// </summary>
        private async Task UpdateItems()
        {
            DataCarouselPanel.SetReloadingState();

            try
            {
                var fetchResult = await FetchItems();
                ItemsCount = fetchResult.TotalCount;
                // The carousel is visible only when the fetch returned matches and was not empty,
                // and the panel shows its empty state in exactly the opposite case.
                IsVisible = !fetchResult.NoMatches && !fetchResult.IsEmpty;
                // "Show all" is offered only for a limited carousel whose results are non-empty
                // and not reported as full.
                ShowAllItems = ItemsLimit.HasValue && !fetchResult.NoMatches && !fetchResult.IsEmpty && !fetchResult.IsFull;
                DataCarouselPanel.Empty = fetchResult.NoMatches || fetchResult.IsEmpty;
                DataCarouselPanel.HasError = false;

                if (fetchResult.IsEmpty)
                {
                    Items.Clear();
                }
                else
                {
                    Items.ReplaceWith(fetchResult.Items);
                }
            }
            catch (Exception e)
            {
                IsVisible = false;
                DataCarouselPanel.SetErrorState(e);
                ItemsCount = 0;
                throw;
            }
            finally
            {
                DataCarouselPanel.ClearReloadingState();
            }
        }
    }
}
