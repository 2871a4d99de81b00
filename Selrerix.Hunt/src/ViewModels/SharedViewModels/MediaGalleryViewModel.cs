/*
 * Shows a gallery of images and videos. Prepare copies the request's items without nulls, plus the
 * start index, and Initialize then builds the title and one item view model per entry; changing
 * CurrentIndex refreshes the title. Video items receive this gallery's SelectVideoTagCommand, so a
 * tag tapped inside a video comes back here, closes the gallery and opens either an outfitter page
 * or a hunt search. Share sends the current item's own share URL.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.OutfitterProfileViewModels;
using Selrerix.Mobile.Infrastructure;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class MediaGalleryViewModel : PageViewModel<MediaGalleryViewRequest>
    {
        private int _mediaItemsCount;
        private IList<MediaGalleryItem> _mediaItems;
        private string _title;
        private int _currentIndex;

        public MvxObservableCollection<MediaItemViewModel> MediaItems { get; } = new MvxObservableCollection<MediaItemViewModel>();

        public MediaGalleryViewModel()
        {
            SelectVideoTagCommand = CreateAsyncCommand<SelectVideoTagRequest>(nameof(SelectVideoTagCommand), SelectVideoTag);
            ShareCommand = CreateAsyncCommand(nameof(ShareCommand), Share);
            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public int CurrentIndex
        {
            get => _currentIndex;
            set
            {
                // The title is rebuilt only when the index actually changes.
                if (SetProperty(ref _currentIndex, value))
                    UpdateTitle();
            }
        }

        public override void Prepare(MediaGalleryViewRequest parameter)
        {
            base.Prepare(parameter);

            // Null entries are dropped here, so counts and indexes refer to the filtered list; a
            // null MediaItems leaves the list null and the count zero.
            _mediaItems = parameter.MediaItems?.Where(x => x != null).ToList();
            _mediaItemsCount = _mediaItems?.Count ?? 0;
            // Assigns the field rather than the property, so no title update fires before
            // Initialize builds it.
            _currentIndex = parameter.StartIndex;
        }

        public override Task Initialize()
        {
            UpdateTitle();
            UpdateMediaItems();

            return base.Initialize();
        }

        public IMvxAsyncCommand<SelectVideoTagRequest> SelectVideoTagCommand { get; private set; }

        private async Task SelectVideoTag(SelectVideoTagRequest videoTagRequest)
        {
            await Close();

            // An outfitter id takes precedence: when present, destination and animal are ignored
            // and the outfitter details page opens.
            if (videoTagRequest.OutfitterId.HasValue)
            {
                var outfitterDetailsRequest = new OutfitterDetailsViewRequest
                {
                    OutfitterId = videoTagRequest.OutfitterId.Value
                };
                await NavigationService.Navigate<OutfitterDetailsViewModel, OutfitterDetailsViewRequest>(outfitterDetailsRequest);
            }
            else
            {
                // Otherwise a hunt search opens in the current currency, filtered by destination
                // and, only if the animal tag is non-empty, by a one-species list; otherwise
                // Species stays null.
                var huntsViewRequest = new SearchHuntsViewRequest
                {
                    Filter = new Api.Models.Hunts.HuntSearchFilter
                    {
                        Currency = CurrencyService.CurrentCurrency,
                        Destination = videoTagRequest.Destination,
                        Species = videoTagRequest.Animal.IsEmpty()
                            ? null
                            : new List<string> { videoTagRequest.Animal }
                    },
                    Currency = CurrencyService.CurrentCurrency,
                    SortCategory = default
                };

                await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
            }
        }

        public IMvxAsyncCommand ShareCommand { get; private set; }

        private async Task Share()
        {
            // Uses the raw index into MediaItems, so CurrentIndex must lie within the built items;
            // the item itself decides which URL to share.
            var currentItem = MediaItems.ElementAt(_currentIndex);

            await UserInteraction.ShareUri(currentItem.GetMediaItemShareUrl(), currentItem.Title);
        }

        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }

        private void UpdateTitle()
        {
            // Numbering is 1-based, so index 0 of 3 items gives "1 of 3"; an empty gallery shows
            // an empty title.
            if (_mediaItemsCount == 0)
                Title = string.Empty;
            else
                Title = $"{_currentIndex + 1} of {_mediaItemsCount}";
        }

        private void UpdateMediaItems()
        {
            if (_mediaItems.IsEmpty())
            {
                MediaItems.Clear();
            }
            else
            {
                // Each entry with a Video becomes a video item wired to this gallery's tag
                // command; any other entry becomes an image item built from its ImageUrl.
                var itemViewModels = _mediaItems
                    .Select<MediaGalleryItem, MediaItemViewModel>(x =>
                    {
                        if (x.Video != null)
                            return new VideoItemViewModel(x.Video, SelectVideoTagCommand, x.VideoSettings);
                        else
                            return new ImageItemViewModel(x.ImageUrl);
                    });

                MediaItems.ReplaceWith(itemViewModels);
            }
        }
    }

    /// <summary>
    /// Base for gallery items: subclasses supply the share URL, and Title and Description can be
    /// set only through the two-argument constructor.
    /// </summary>
    public abstract class MediaItemViewModel : ItemViewModel
    {
        private string _title;
        private string _description;

        public abstract string GetMediaItemShareUrl();

        public MediaItemViewModel()
        {
        }

        public MediaItemViewModel(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }
    }
}
