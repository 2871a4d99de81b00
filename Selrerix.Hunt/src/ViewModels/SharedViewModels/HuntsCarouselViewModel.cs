/*
 * Fills a carousel with hunts from the hunts service. It stores a search filter, a sort order and
 * an optional client-side predicate. FetchItems queries the service and turns each kept result
 * into a HuntCarouselItemViewModel. The base carousel class supplies the title, the select and
 * show-all commands and the optional item limit.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Services;
using Humanizer;
using MvvmCross.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.EnumHelpers;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class HuntsCarouselViewModel : CarouselCollectionViewModel<HuntCarouselItemViewModel>
    {
        private HuntSearchFilter _filter;
        private SortCategory _sortType;
        private Func<HuntSearchResult, bool> _huntsFilter;
        private readonly IHuntsService _huntsService;
   
        /// <summary>
        /// The optional predicate can remove results the server returned. A null predicate keeps
        /// every result.
        /// </summary>
        public HuntsCarouselViewModel(PageViewModel page, string title, IMvxAsyncCommand<HuntCarouselItemViewModel> selectHuntCommand, IMvxAsyncCommand showHuntsCommand, int huntsLimit, IHuntsService huntsService, HuntSearchFilter filter, SortCategory sort, Func<HuntSearchResult, bool> huntsFilter = null)
            : base(page, title, selectHuntCommand, showHuntsCommand, huntsLimit)
        {
            this._filter = filter;
            this._sortType = sort;
            this._huntsFilter = huntsFilter;
            this._huntsService = huntsService;
        }

        /// <summary>
        /// This overload passes an empty title and only the select command to the base class, so no
        /// show-all command or limit is passed here.
        /// </summary>
        public HuntsCarouselViewModel(PageViewModel page, IMvxAsyncCommand<HuntCarouselItemViewModel> selectHuntCommand, IHuntsService huntsService, HuntSearchFilter filter, SortCategory sort, Func<HuntSearchResult, bool> huntsFilter = null)
            : base(page, string.Empty, selectHuntCommand)
        {
            this._filter = filter;
            this._sortType = sort;
            this._huntsFilter = huntsFilter;
            this._huntsService = huntsService;
        }

        internal HuntSearchFilter Filter
        {
            get { return this._filter; }
        }

        /// <summary>
        /// With ItemsLimit 5, the service is asked for up to 5 results starting at offset 0. A null
        /// limit asks for int.MaxValue, which means all results.
        /// </summary>
        protected override async Task<CorouselItemsFetchResult<HuntCarouselItemViewModel>> FetchItems()
        {
            var results = await this._huntsService.Search(this._filter, 0, this.ItemsLimit ?? int.MaxValue, this._sortType);

            // The predicate runs after the server has already applied the limit, so Take only caps
            // the list again. When ItemsLimit is null, Take uses the full returned count.
            // TotalCount and NoMatches come from the server and do not reflect items the predicate
            // removed.
            return new CorouselItemsFetchResult<HuntCarouselItemViewModel>
            {
                Items = results?.Items?
                        .Where(x => this._huntsFilter?.Invoke(x) ?? true)
                        .Take(this.ItemsLimit ?? results.Items.Count)
                        .Select(x => new HuntCarouselItemViewModel(x)).ToList(),
                TotalCount = results.Total,
                NoMatches = results.NoMatches
            };
        }
    }
}
