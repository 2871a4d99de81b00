/*
 * Loads a list page by page through a supplied function that takes a page index and a page size.
 * Reload clears the list and fetches page 0, refresh fetches page 0 without clearing first, and
 * scroll fetches the next page when the user nears the end. The three share the _alreadyLoading
 * flag, and _loadVersion lets reload and refresh invalidate a scroll fetch already in flight. Each
 * result goes through UpdateItemsPage, which either applies it to Items or hands it to an optional
 * update callback, and then sets the empty state.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PagedCollectionViewModel<TItemViewModel> : MvxViewModel
        where TItemViewModel : ItemViewModel
    {
        private int _pageIndex;
        private int _pageSize;
        private readonly Func<int, int, Task<PageCollectionResponse<TItemViewModel>>> _itemsPageFunc;
        private readonly Action<PageCollectionResponse<TItemViewModel>> _itemsUpdateFunc;
        private int _itemsCount;
        private int _totalItemsCount;
        /// <summary>
        /// Is 1 while any load runs; a scroll fetch starts only when it can swap this from 0 to 1.
        /// </summary>
        private int _alreadyLoading = 0;
        /// <summary>
        /// Bumped by reload and refresh so a scroll fetch started earlier drops its page.
        /// </summary>
        private int _loadVersion = 0;

        public MvxObservableCollection<TItemViewModel> Items { get; } = new MvxObservableCollection<TItemViewModel>();
        public DataStateViewModel State { get; } = new DataStateViewModel();

        public PagedCollectionViewModel(PageViewModel page, Func<int, int, Task<PageCollectionResponse<TItemViewModel>>> itemsPageFunc, int pageSize = 20)
        {
            _itemsPageFunc = itemsPageFunc;
            _pageSize = pageSize;

            State = new DataStateViewModel();

            ReloadItemsCommand = page.CreateAsyncCommand(nameof(ReloadItemsCommand), ReloadItems);
            RefreshItemsCommand = page.CreateAsyncCommand<bool?>(nameof(RefreshItemsCommand), RefreshItems);
            ScrollItemsCommand = page.CreateAsyncCommand<int>(nameof(ScrollItemsCommand), ScrollItems);
        }

        public PagedCollectionViewModel(PageViewModel page, Func<int, int, Task<PageCollectionResponse<TItemViewModel>>> itemsPageFunc, Action<PageCollectionResponse<TItemViewModel>> itemsUpdateFunc, int pageSize = 20)
             : this(page, itemsPageFunc, pageSize)
        {
            // With this callback set, UpdateItemsPage leaves Items to the callback, which must
            // fill Items itself for the empty state to come out right.
            _itemsUpdateFunc = itemsUpdateFunc;
        }

        public int ItemsCount
        {
            get => _itemsCount;
            private set => SetProperty(ref _itemsCount, value);
        }

        public int TotalItemsCount
        {
            get => _totalItemsCount;
            private set => SetProperty(ref _totalItemsCount, value);
        }

        public IMvxAsyncCommand ReloadItemsCommand { get; private set; }

        private async Task ReloadItems()
        {
            try
            {
                // Set unconditionally, so a reload proceeds even while a scroll fetch is running;
                // the version bump makes that fetch discard its page.
                Interlocked.Exchange(ref _alreadyLoading, 1);
                Interlocked.Increment(ref _loadVersion);

                State.SetReloadingState();

                Items.Clear();
                _pageIndex = 0;

                var itemsPage = await GetItemsPage(_pageIndex, _pageSize);

                UpdateItemsPage(itemsPage);
            }
            catch (Exception ex)
            {
                State.SetErrorState(ex);
                // The error state is set, and the exception still propagates to the command.
                throw;
            }
            finally
            {
                Interlocked.Exchange(ref _alreadyLoading, 0);

                State.ClearReloadingState();
            }
        }

        public IMvxAsyncCommand<bool?> RefreshItemsCommand { get; private set; }

        private async Task RefreshItems(bool? hideRefreshingState = null)
        {
            try
            {
                Interlocked.Exchange(ref _alreadyLoading, 1);
                Interlocked.Increment(ref _loadVersion);

                // Only an explicit true hides the refreshing indicator; null and false both show
                // it.
                if (hideRefreshingState != true)
                    State.SetRefreshingState();

                // Items are not cleared, so the current list stays visible until the new page is
                // applied.
                _pageIndex = 0;

                var itemsPage = await GetItemsPage(_pageIndex, _pageSize);

                UpdateItemsPage(itemsPage);
            }
            catch (Exception ex)
            {
                State.SetErrorState(ex);
                throw;
            }
            finally
            {
                Interlocked.Exchange(ref _alreadyLoading, 0);

                State.ClearRefreshingState();
            }
        }

        public IMvxAsyncCommand<int> ScrollItemsCommand { get; private set; }

        private async Task ScrollItems(int rowIndex)
        {
            if (Items.Count == TotalItemsCount)
                return;

            // Fetches once the row comes within half a page of the end: with page size 20 and 40
            // items the threshold is 40 - 10 = 30; with 5 items it is max(20, 5) - 10 = 10.
            var thresholdRow = Math.Max(_pageSize, Items.Count) - _pageSize / 2;

            if (rowIndex < thresholdRow)
                return;

            // Returns without fetching when another load already holds the flag.
            if (Interlocked.Exchange(ref _alreadyLoading, 1) == 0)
            {
                var version = Volatile.Read(ref _loadVersion);
                try
                {
                    State.FetchingPage = true;

                    // Advanced only after a successful fetch, so a failed page is retried on the
                    // next scroll.
                    var nextPageIndex = _pageIndex + 1;

                    var itemsPage = await GetItemsPage(nextPageIndex, _pageSize);

                    // A reload or refresh ran in the meantime, so this page belongs to an outdated
                    // list and is dropped.
                    if (version != Volatile.Read(ref _loadVersion))
                        return;

                    _pageIndex = nextPageIndex;

                    UpdateItemsPage(itemsPage);
                }
                finally
                {
                    // If the version moved, the newer reload or refresh owns the flag and clears
                    // it itself, so it is left alone here.
                    if (version == Volatile.Read(ref _loadVersion))
                        Interlocked.Exchange(ref _alreadyLoading, 0);

                    State.FetchingPage = false;
                }
            }
        }

        private Task<PageCollectionResponse<TItemViewModel>> GetItemsPage(int pageIndex, int pageSize)
        {
            return _itemsPageFunc.Invoke(pageIndex, pageSize);
        }

        private void UpdateItemsPage(PageCollectionResponse<TItemViewModel> itemsPage)
        {
            TotalItemsCount = itemsPage.TotalCount;

            if (_itemsUpdateFunc != null)
            {
                _itemsUpdateFunc.Invoke(itemsPage);
            }
            else
            {
                // A TotalCount of 0 empties the list, a first page replaces it, and a later
                // non-empty page is appended; an empty later page changes nothing.
                if (itemsPage.TotalCount == 0)
                    Items.Clear();
                else if (itemsPage.IsFirstPage)
                    Items.ReplaceWith(itemsPage.Items);
                else if (itemsPage.Items.Count > 0)
                    Items.AddRange(itemsPage.Items);
            }

            if (Items.Count == 0)
                State.SetEmptyState();
            else
                State.ClearEmptyState();
        }
    }
}
