/*
 * Edits a video search filter and previews how many videos match it. Prepare takes the starting
 * filter and count. Initialize copies the filter into the destination and species autocompletes
 * and four type flags. After that, each change to a flag or a selected item runs a search that
 * only refreshes the count and the close button text. The edited filter is saved to settings and
 * broadcast only when the page closes with submitResults true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;
using JetBrains.Annotations;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Extensions;

namespace Selrerix.Hunt.ViewModels.VideosViewModels
{
    public class VideoFiltersViewModel : PageViewModel<VideoFilterViewRequest>
    {
        /// <summary>
        /// Filter being edited; each search and Reset replace it, and SaveFilter stores it.
        /// </summary>
        VideoSearchFilter _filter;
        int _totalCount;
        /// <summary>
        /// Stays false until a search finishes; it decides whether a zero count reads as "(no
        /// matches)".
        /// </summary>
        bool _hasSearchResult;        

        public AutoCompleteViewModel<string> Destination { get; } = new(false);
        public AutoCompleteViewModel<string> Species { get; } = new(false);

        private readonly IVideosService _videosService;
        private readonly IAutoCompleteService _autoCompleteService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        
        /// <summary>
        /// Stays false while InitFilter writes the fields, so the searches their setters start
        /// return early.
        /// </summary>
        bool _filterInited = false;
        GetSearchDictionariesResponse _autoCompleteData;

        public VideoFiltersViewModel(
            IVideosService videosService,
            IAutoCompleteService autoCompleteService,
            ISettingsService settingsService,
            IMvxMessenger messenger)
        {
            _videosService = videosService;
            _autoCompleteService = autoCompleteService;
            _settingsService = settingsService;
            _messenger = messenger;
            
            // Concurrent runs are allowed, so quick toggles can start several searches, and
            // whichever finishes last sets the count.
            TriggerSearchCommand = CreateAsyncCommand(nameof(TriggerSearchCommand), TriggerSearch, allowConcurrentExecutions: true);
            ResetCommand = CreateCommand(nameof(ResetCommand), Reset);
            CloseCommand = CreateAsyncCommand<bool>(nameof(CloseCommand), Close);
        }

        bool _includeBushTv;

        [UsedImplicitly]
        public bool IncludeBushTv
        {
            get => _includeBushTv;
            set
            {
                // The search runs only on a real change, because SetProperty returns false for an
                // equal value; the other three flags work the same way.
                if (SetProperty(ref _includeBushTv, value))
                    TriggerSearchCommand.Execute();
            }
        }

        bool _includeHuntipedia;

        [UsedImplicitly]
        public bool IncludeHuntipedia
        {
            get => _includeHuntipedia;
            set
            {
                if (SetProperty(ref _includeHuntipedia, value))
                    TriggerSearchCommand.Execute();
            }
        }

        bool _includeOutfitter;

        [UsedImplicitly]
        public bool IncludeOutfitter
        {
            get => _includeOutfitter;
            set
            {
                if (SetProperty(ref _includeOutfitter, value))
                    TriggerSearchCommand.Execute();
            }
        }

        bool _includeReviews;
        [UsedImplicitly]
        public bool IncludeReviews
        {
            get => _includeReviews;
            set
            {
                if (SetProperty(ref _includeReviews, value))
                    TriggerSearchCommand.Execute();
            }
        }

        string _closeTitle;

        [UsedImplicitly]
        public string CloseTitle
        {
            get => _closeTitle;
            private set => SetProperty(ref _closeTitle, value);
        }

        /// <summary>
        /// The request's Filter must be non-null, because InitFilter reads its members.
        /// </summary>
        public override void Prepare(VideoFilterViewRequest parameter)
        {
            base.Prepare(parameter);

            _filter = parameter.Filter;
            _totalCount = parameter.TotalCount;            
        }

        /// <summary>
        /// Loading the fields starts no search: _filterInited is false during InitFilter, and
        /// InitAutoComplete attaches the autocomplete handlers only afterwards. The autocomplete
        /// load is started without being awaited.
        /// </summary>
        public override Task Initialize()
        {
            InitFilter();
            UpdateCloseTitle();

            InitAutoComplete().Forget();
                        
            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Handlers are detached only when the view is finishing; otherwise they stay attached
            // to Destination and Species.
            if (viewFinishing)
            {
                Destination.PropertyChanged -= DestinationAutoCompletePropertyChanged;
                Species.PropertyChanged -= SpeciesAutoCompletePropertyChanged;
            }
        }

        #region TriggerSearchCommand
        [UsedImplicitly]
        public IMvxAsyncCommand TriggerSearchCommand { get; }

        /// <summary>
        /// Builds a new filter from the current fields and calls GetVideos with 0 and 1, using only
        /// TotalCount from the result to refresh the close title.
        /// </summary>
        async Task TriggerSearch()
        {
            if (!_filterInited)
                return;
            
            _filter = PrepareFilter();

            var result = await _videosService.GetVideos(0, 1, _filter);
            _hasSearchResult = true;
            _totalCount = result.TotalCount;

            UpdateCloseTitle();
        }
        #endregion

        #region ResetCommand
        [UsedImplicitly]
        public IMvxCommand ResetCommand { get; private set; }

        /// <summary>
        /// Goes back to the default filter and reloads every field without searching (InitFilter
        /// blocks those searches), then runs one search for the new state.
        /// </summary>
        void Reset()
        {
            _filter = VideoSearchFilter.Default;
            InitFilter();
            
            TriggerSearchCommand.Execute();
        }
        #endregion

        #region CloseCommand
        [UsedImplicitly]
        public IMvxAsyncCommand<bool> CloseCommand { get; private set; }

        /// <summary>
        /// Both autocompletes settle their selection first. With submitResults false nothing is
        /// saved or published, and the page just closes.
        /// </summary>
        async Task Close(bool submitResults)
        {
            Destination.EnsureAutoCompleteItemSelected();
            Species.EnsureAutoCompleteItemSelected();

            if (submitResults)
                SaveFilter();

            await NavigationService.Close(this);
        }        
        #endregion

        void InitFilter()
        {
            // Cleared first and set last, so every setter-triggered search in between returns
            // early.
            _filterInited = false;
            
            Destination.Text = _filter.Destination;
            Destination.SelectedItem = _filter.Destination;

            Species.Text = _filter.Species;
            Species.SelectedItem = _filter.Species;

            // A null Types list clears all four flags.
            IncludeBushTv = _filter.Types?.Contains(VideoType.BushTv) ?? false;
            IncludeHuntipedia = _filter.Types?.Contains(VideoType.HuntipediaTv) ?? false;
            IncludeOutfitter = _filter.Types?.Contains(VideoType.OutfitterTv) ?? false;
            IncludeReviews = _filter.Types?.Contains(VideoType.Review) ?? false;
            
            _filterInited = true;
        }

        VideoSearchFilter PrepareFilter()
        {
            return new VideoSearchFilter
            {
                Destination = Destination.SelectedItem.NonEmptyOnly(),
                Species = Species.SelectedItem.NonEmptyOnly(),
                Types = BuildFilterTypesList()
            };
        }

        /// <summary>
        /// Stores _filter as the last search or Reset left it, without rebuilding it from the
        /// fields, and publishes a change event with it.
        /// </summary>
        void SaveFilter()
        {
            _settingsService.VideosFilter = _filter;
            _messenger.Publish(new VideoFilterChangedEvent(this, _filter));
        }
        
        /// <summary>
        /// Adds types in a fixed order. With only IncludeOutfitter and IncludeReviews set it
        /// returns [OutfitterTv, Review]; with no flags set it returns null, not an empty list.
        /// </summary>
        List<VideoType> BuildFilterTypesList()
        {
            var list = new List<VideoType>();
            if (_includeBushTv)
                list.Add(VideoType.BushTv);
            if (_includeHuntipedia)
                list.Add(VideoType.HuntipediaTv);
            if (_includeOutfitter)
                list.Add(VideoType.OutfitterTv);
            if (_includeReviews)
                list.Add(VideoType.Review);

            return list.Any() ? list : null;
        }
        
        /// <summary>
        /// Handlers are attached before the data is awaited, so a selection made during loading
        /// still starts a search. Cached data is tried first, and a reload runs only when that
        /// returns null; if both give null, null item lists are passed on.
        /// </summary>
        async Task InitAutoComplete()
        {
            Destination.PropertyChanged += DestinationAutoCompletePropertyChanged;
            Species.PropertyChanged += SpeciesAutoCompletePropertyChanged;
            
            _autoCompleteData = await _autoCompleteService.GetAutoCompleteData();
            if (_autoCompleteData == null)
                _autoCompleteData = await _autoCompleteService.ReloadAutoCompleteData();

            Destination.UpdateAutoCompleteItems(_autoCompleteData?.Destinations);
            Species.UpdateAutoCompleteItems(_autoCompleteData?.Species);
        }

        /// <summary>
        /// A count of 0 before any search gives "Close", and 0 after a search gives "Close (no
        /// matches)". Through Humanizer's ToQuantity, 1 gives "Show 1 video" and 3 gives "Show 3
        /// videos".
        /// </summary>
        void UpdateCloseTitle()
        {
            CloseTitle = _totalCount == 0
                ? "Close" + (_hasSearchResult ? " (no matches)" : "")
                : $"Show {"video".ToQuantity(_totalCount)}";
        }

        void DestinationAutoCompletePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SelectedItem changes start a search; typing text alone does not.
            if (e.PropertyName == nameof(AutoCompleteViewModel<string>.SelectedItem))
                TriggerSearchCommand.Execute();
        }

        void SpeciesAutoCompletePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AutoCompleteViewModel<string>.SelectedItem))
                TriggerSearchCommand.Execute();
        }
    }
}
