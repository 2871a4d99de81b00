/*
 * Builds the carousel pages from a sequence of MediaItemViewModel. Image items become Glide-loaded
 * image pages. Video items become either a thumbnail card or, in fullscreen mode, an HLS ExoPlayer
 * page with title, description, tag chips, creation date and type icon. The adapter follows an
 * observable Items collection and calls NotifyDataSetChanged on every change; because
 * GetItemPosition always returns PositionNone, each refresh destroys and re-creates all pages, and
 * DestroyItem releases each destroyed page's player. Clicks, photo taps, zoom changes and video
 * taps become the ItemClicked, ItemTapped and ItemScaled events, and a per-player listener reports
 * playback start and end to the item's view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Text;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.UI;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Video;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Extensions;
using Selrerix.Mobile.Droid.Infrastructure;
using Glide = Bumptech.Glide.Glide;
using Android.Util;
using MvvmCross.Commands;
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Models;
using ExoMetadata = Com.Google.Android.Exoplayer2.Metadata.Metadata;
using ImageViews.Photo;
using Selrerix.ExternalTypeExtensions;
using DefaultDataSourceFactory = Com.Google.Android.Exoplayer2.Upstream.DefaultDataSourceFactory;
using Uri = Android.Net.Uri;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class MediaCarouselViewAdapter
        : PagerAdapter,
            View.IOnClickListener,
            IOnScaleChangedListener,
            IOnPhotoTapListener
    {
        /// <summary>
        /// Chooses the page layouts, and for videos whether the page gets a live player (true) or
        /// only a thumbnail (false).
        /// </summary>
        private readonly bool _fullscreen;
        private IEnumerable<MediaItemViewModel>? _items;

        public MediaCarouselViewAdapter(
            bool fullscreen)
        {
            _fullscreen = fullscreen;
        }

        /// <summary>
        /// Unsubscribes from the previous collection before subscribing to the new one, so only the
        /// current collection can trigger refreshes. A null value gives an empty pager, because
        /// Count is then 0.
        /// </summary>
        public IEnumerable<MediaItemViewModel>? Items
        {
            get => _items;
            set
            {
                if (_items != null)
                {
                    if (_items is INotifyCollectionChanged observable)
                    {
                        observable.CollectionChanged -= ItemsCollectionChanged;
                    }
                }
                _items = value;
                if (_items != null)
                {
                    if (_items is INotifyCollectionChanged observable)
                    {
                        observable.CollectionChanged += ItemsCollectionChanged;
                    }
                }
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Index of the page that may autoplay. It is read only when a video page is instantiated,
        /// so changing it later does not start or stop players that already exist.
        /// </summary>
        public int CurrentIndex { get; set; }
        
        /// <summary>
        /// Enumerates the sequence on every call, since Items is only an IEnumerable.
        /// </summary>
        public override int Count => _items?.Count() ?? 0;

        /// <summary>
        /// Carries the page position parsed from the clicked view's Tag.
        /// </summary>
        public event EventHandler<int>? ItemClicked;

        public event EventHandler? ItemTapped;

        public event EventHandler? ItemScaled;

        /// <summary>
        /// Returning PositionNone for every page tells the pager that no existing page keeps its
        /// place, so every NotifyDataSetChanged rebuilds all pages and creates fresh players.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object @object)
        {
            return PositionNone;
        }

        /// <summary>
        /// The key returned by InstantiateItem is the page view itself.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }

        /// <summary>
        /// Items is assumed non-null here: the pager only asks for positions below Count, which is
        /// 0 when Items is null.
        /// </summary>
        public override Java.Lang.Object? InstantiateItem(ViewGroup container, int position)
        {
            // Inflate and bind views
            var item = _items!.ElementAt(position);
            View view;
            if (item is ImageItemViewModel imageItem)
            {
                view = LayoutInflater.From(container.Context)!
                    .Inflate(_fullscreen ? Resource.Layout.item_image_fullscreen : Resource.Layout.item_image_card_like, null)!;
                view.ClipToOutline = true;
                
                var imageView = view.FindViewById<ImageView>(Resource.Id.ImageView);
                if (imageView != null)
                {
                    // OnClick parses this position from the Tag to report which item was clicked.
                    imageView.Tag = position;
                    imageView.SetOnClickListener(this);
                    Glide.With(Application.Context)
                        .Load(imageItem.ImageUrl)
                        .Into(imageView);

                    // In fullscreen, the same view id is looked up as a PhotoView so that taps and
                    // zoom changes can be forwarded; the card layout gets only the click listener.
                    if (_fullscreen)
                    {
                        var photoView = view.FindViewById<PhotoView>(Resource.Id.ImageView);
                        if (photoView != null)
                        {
                            photoView.SetOnPhotoTapListener(this);
                            photoView.SetOnScaleChangeListener(this);
                        }
                    }
                }
            }
            else if (item is VideoItemViewModel videoItem)
            {
                if (_fullscreen)
                {
                    view = LayoutInflater.From(container.Context)!
                        .Inflate(Resource.Layout.item_video_fullscreen, null)!;
                    view.ClipToOutline = true;
                    
                    var video = view.FindViewById<PlayerView>(Resource.Id.VideoView);
                    if (video != null)
                    {
                        // Create a simple ExoPlayer instance
                        var uri = Uri.Parse(videoItem.UrlHLS);
                        // The adapter's type name is passed as the user agent string for HTTP
                        // requests.
                        var factory = new DefaultHlsDataSourceFactory(new DefaultDataSourceFactory(video.Context, GetType().Name));
                        var extractorFactory = new DefaultHlsExtractorFactory(1, true);
                        var mediaSource = new HlsMediaSource.Factory(factory)
                            .SetExtractorFactory(extractorFactory)
                            .CreateMediaSource(MediaItem.FromUri(uri));
                        
                        // Each video page owns its own player, which DestroyItem or the carousel's
                        // disposal must release.
                        var videoPlayer = new SimpleExoPlayer.Builder(video.Context).Build();
                        videoPlayer.Prepare(mediaSource);
                        // Only the page at CurrentIndex whose settings allow autoplay starts by
                        // itself; other pages wait for MediaCarouselView to start them when they
                        // are selected.
                        videoPlayer.PlayWhenReady = position == CurrentIndex && videoItem.Settings.Autoplay;
                        // In ExoPlayer, repeat mode 1 loops the single item and 0 turns repeating
                        // off.
                        videoPlayer.RepeatMode = videoItem.Settings.Repeat ? 1 : 0;
                        videoPlayer.AddListener(new VideoPlayerListener(videoItem));

                        // Set player to video and attach tag to video
                        video.Tag = position;
                        video.UseController = true;
                        // A timeout of 0 together with no hide-on-touch keeps the controller on
                        // screen; taps toggle it explicitly in OnVideoTap.
                        video.ControllerShowTimeoutMs = 0;
                        video.ControllerHideOnTouch = false;
                        video.ShowController();
                        video.Player = videoPlayer;
                    }
                    
                    var info = view.FindViewById<ScrollView>(Resource.Id.LayoutVideoInfo);
                    if (info != null)
                    {
                        // The listener runs on every layout pass of the player, capping the info
                        // panel's height and placing the panel above the controller bar.
                        video.ViewTreeObserver.AddOnGlobalLayoutListener(new GalleryVideoLayoutListener(video, info));
                    }

                    var videoTitle = view.FindViewById<TextView>(Resource.Id.TextViewVideoTitle);
                    if (videoTitle != null)
                    {
                        videoTitle.Text = videoItem.Title;
                    }
                    
                    var videoDescription = view.FindViewById<TextView>(Resource.Id.TextViewVideoDescription);
                    if (videoDescription != null)
                    {
                        videoDescription.Text = videoItem.Description;
                    }
                    
                    // Each tag chip is hidden when its text is empty. When tapped, it passes its
                    // own text to SelectVideoTagCommand if the command is set.
                    var destinationTag = view.FindViewById<TextView>(Resource.Id.TextViewVideoTagDestination);
                    if (destinationTag != null)
                    {
                        destinationTag.Text = videoItem.DestinationTag;
                        destinationTag.Visibility = videoItem.DestinationTag.IsEmpty()
                            ? ViewStates.Gone
                            : ViewStates.Visible;
                        
                        destinationTag.Click += (s, e) => videoItem.SelectVideoTagCommand?.Execute(videoItem.DestinationTag);
                    }
                    
                    var animalTag = view.FindViewById<TextView>(Resource.Id.TextViewVideoTagAnimal);
                    if (animalTag != null)
                    {
                        animalTag.Text = videoItem.AnimalTag;
                        animalTag.Visibility = videoItem.AnimalTag.IsEmpty()
                            ? ViewStates.Gone
                            : ViewStates.Visible;
                        
                        animalTag.Click += (s, e) => videoItem.SelectVideoTagCommand?.Execute(videoItem.AnimalTag);
                    }
                    
                    var masterTag = view.FindViewById<TextView>(Resource.Id.TextViewVideoTagMaster);
                    if (masterTag != null)
                    {
                        masterTag.Text = videoItem.OutfitterTag;
                        masterTag.Visibility = videoItem.OutfitterTag.IsEmpty()
                            ? ViewStates.Gone
                            : ViewStates.Visible;
                        
                        masterTag.Click += (s, e) => videoItem.SelectVideoTagCommand?.Execute(videoItem.OutfitterTag);
                    }
                    
                    var creationDate = view.FindViewById<TextView>(Resource.Id.TextViewVideoCreationDate);
                    if (creationDate != null)
                    {
                        creationDate.Text = GetCreationDateText(videoItem.CreationDate);
                    }
                    
                    var videoType = view.FindViewById<ImageView>(Resource.Id.ImageViewVideoType);
                    if (videoType != null)
                    {
                        videoType.SetImageResource(GetVideoTypeImage(videoItem.VideoType));
                    }

                    // A single tap on the player toggles the info panel and the controller, and
                    // raises ItemTapped.
                    video.SetOnTouchListener(new OnVideoSingleTapListener(view.Context, () =>
                    {
                        OnVideoTap(video, info);
                    }));
                }
                else
                {
                    // Outside fullscreen, a video is shown only as its thumbnail image with no
                    // player, so its clicks report the position just like image pages.
                    view = LayoutInflater.From(container.Context)!
                        .Inflate(Resource.Layout.item_video_card_like, null)!;
                    view.ClipToOutline = true;
                    
                    var imageView = view.FindViewById<ImageView>(Resource.Id.ImageView);
                    if (imageView != null)
                    {
                        imageView.Tag = position;
                        imageView.SetOnClickListener(this);
                        Glide.With(Application.Context)
                            .Load(videoItem.ImageUrl)
                            .Into(imageView);
                    }
                }
            }
            else
            {
                // Any other item type is rejected, so Items may hold only image and video view
                // models.
                throw new NotSupportedException("Media item view model not supported");
            }

            container.AddView(view);
            return view;
        }

        /// <summary>
        /// Because every refresh destroys all pages, this is where the player of a rebuilt video
        /// page is released. Pages without a PlayerView, meaning images and thumbnail cards, skip
        /// the release and are only removed from the container.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            // Removes the view and releases the player of a destroyed video page.
            var pageVideo = ((View)@object).FindViewById<PlayerView>(Resource.Id.VideoView);
            var pagePlayer = pageVideo?.Player;
            if (pagePlayer != null)
            {
                pageVideo.Player = null;
                pagePlayer.Release();
            }
            container.RemoveView((View)@object);
        }

        /// <summary>
        /// Removes the collection subscription so that later changes no longer reach this adapter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            
            if (disposing)
            {
                if (_items != null)
                {
                    if (_items is INotifyCollectionChanged observable)
                    {
                        observable.CollectionChanged -= ItemsCollectionChanged;
                        observable = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Any change, whatever its action, rebuilds every page.
        /// </summary>
        private void ItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }
        
        /// <summary>
        /// Formats the day without a leading zero, the full month name and the four-digit year,
        /// followed by a comma and the current culture's short time.
        /// </summary>
        private string GetCreationDateText(DateTime date)
        {
            return $"{date:d MMMM yyyy}, {date:t}";
        }

        /// <summary>
        /// Types without a mapped icon return 0, which is not a drawable id.
        /// </summary>
        private int GetVideoTypeImage(VideoType type)
        {
            return type switch
            {
                VideoType.CoHunter => Resource.Drawable.ic_co_hunter,
                VideoType.HuntReports => Resource.Drawable.ic_hunt_reports,
                VideoType.HuntingCalls => Resource.Drawable.ic_hunting_calls,
                VideoType.LiveBroadcast => Resource.Drawable.ic_live_broadcast,
                _ => 0
            };
        }
        
        private void RiseClickEvent(int position)
        {
            ItemClicked?.Invoke(this, position);
        }
        
        private void RiseOnTap()
        {
            ItemTapped?.Invoke(this, EventArgs.Empty);
        }
        
        private void RiseOnScale()
        {
            ItemScaled?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The Tag holds the page position set in InstantiateItem. A missing, non-numeric or
        /// negative Tag raises nothing, and any exception from reading the view is logged rather
        /// than thrown.
        /// </summary>
        public void OnClick(View? v)
        {
            try
            {
                var parsed = int.TryParse(v?.Tag?.ToString(), out var index);
                if (parsed && index >= 0)
                {
                    RiseClickEvent(index);
                }
            }
            catch
            {
                Log.Error(GetType().Name, "Possibly we try to click on already disposed object");
            }
        }
        
        public void OnPhotoTap(ImageView? view, float x, float y)
        {
            RiseOnTap();
        }

        /// <summary>
        /// Every zoom change raises ItemScaled, which the gallery activity uses to hide its
        /// toolbar.
        /// </summary>
        public void OnScaleChange(float scaleFactor, float focusX, float focusY)
        {
            RiseOnScale();
        }
        
        /// <summary>
        /// isVisible is the inverse of the panel's current state, so each tap flips the info panel;
        /// the controller flips from its own current state in the same way.
        /// </summary>
        public void OnVideoTap(PlayerView video, ScrollView info)
        {
            RiseOnTap();

            var isVisible = info.Visibility != ViewStates.Visible;
            info.SetVisibilityAnimated(isVisible);
            
            if (video.IsControllerVisible)
            {
                video.HideController();
            }
            else
            {
                video.ShowController();
            }
        }

        /// <summary>
        /// Turns OnClickTouchListener's single-tap callback into a plain action; a null action
        /// makes taps do nothing.
        /// </summary>
        private class OnVideoSingleTapListener : OnClickTouchListener
        {
            private readonly Action? _onSingleTap;
            
            public OnVideoSingleTapListener(
                Android.Content.Context context,
                Action? onSingleTap)
                : base(context)
            {
                _onSingleTap = onSingleTap;
            }
            
            public override void OnSingleTap()
            {
                _onSingleTap?.Invoke();
            }
        }
        
        /// <summary>
        /// Reports playback to the video view model. Only player state changes and position
        /// discontinuities act; every other callback is empty.
        /// </summary>
        private class VideoPlayerListener : Java.Lang.Object, Com.Google.Android.Exoplayer2.IPlayer.IListener
        {
            private readonly VideoItemViewModel _videoItem;
            
            public VideoPlayerListener(VideoItemViewModel videoItem)
            {
                _videoItem = videoItem;
            }
            
            public void OnAudioAttributesChanged(Com.Google.Android.Exoplayer2.Audio.AudioAttributes audioAttributes)
            {
            }

            public void OnAudioSessionIdChanged(int audioSessionId)
            {
            }

            public void OnAvailableCommandsChanged(Com.Google.Android.Exoplayer2.IPlayer.Commands availableCommands)
            {
            }

            public void OnCues(CueGroup cueGroup)
            {
            }

            public void OnDeviceInfoChanged(DeviceInfo deviceInfo)
            {
            }

            public void OnDeviceVolumeChanged(int volume, bool muted)
            {
            }

            public void OnEvents(IPlayer player, Com.Google.Android.Exoplayer2.IPlayer.Events events)
            {
            }

            public void OnIsLoadingChanged(bool isLoading)
            {
            }

            public void OnIsPlayingChanged(bool isPlaying)
            {
            }

            public void OnLoadingChanged(bool isLoading)
            {
            }

            public void OnMaxSeekToPreviousPositionChanged(long maxSeekToPreviousPositionMs)
            {
            }

            public void OnMediaItemTransition(MediaItem mediaItem, int reason)
            {
            }

            public void OnMediaMetadataChanged(MediaMetadata mediaMetadata)
            {
            }

            public void OnMetadata(ExoMetadata metadata)
            {
            }

            public void OnPlayWhenReadyChanged(bool playWhenReady, int reason)
            {
            }

            public void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
            {
            }

            public void OnPlaybackStateChanged(int playbackState)
            {
            }

            public void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason)
            {
            }

            public void OnPlayerError(PlaybackException error)
            {
            }

            public void OnPlayerErrorChanged(PlaybackException error)
            {
            }

            /// <summary>
            /// Started is sent whenever the player reaches the ready state while set to play, which
            /// can happen more than once per video, for example after rebuffering or a seek. Ended
            /// is sent when the player reaches the ended state.
            /// </summary>
            public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
            {
                if (playbackState == IPlayer.StateReady && playWhenReady)
                {
                    _videoItem.RisePlaybackEventCommand.Execute(VideoPlaybackEventType.Started);
                }
                else if (playbackState == IPlayer.StateEnded)
                {
                    _videoItem.RisePlaybackEventCommand.Execute(VideoPlaybackEventType.Ended);
                }
            }

            public void OnPlaylistMetadataChanged(MediaMetadata mediaMetadata)
            {
            }

            /// <summary>
            /// With repeat mode 1, a loop never reaches the ended state; the automatic transition
            /// back to the start is reported here instead, so each completed loop also sends Ended.
            /// </summary>
            public void OnPositionDiscontinuity(int reason)
            {
                if (reason == IPlayer.DiscontinuityReasonAutoTransition)
                {
                    _videoItem.RisePlaybackEventCommand.Execute(VideoPlaybackEventType.Ended);
                }
            }

            public void OnRenderedFirstFrame()
            {
            }

            public void OnRepeatModeChanged(int repeatMode)
            {
            }

            public void OnSeekBackIncrementChanged(long seekBackIncrementMs)
            {
            }

            public void OnSeekForwardIncrementChanged(long seekForwardIncrementMs)
            {
            }

            public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
            {
            }

            public void OnSkipSilenceEnabledChanged(bool skipSilenceEnabled)
            {
            }

            public void OnSurfaceSizeChanged(int width, int height)
            {
            }

            public void OnTimelineChanged(Timeline timeline, int reason)
            {
            }

            public void OnTrackSelectionParametersChanged(TrackSelectionParameters parameters)
            {
            }

            public void OnTracksChanged(Com.Google.Android.Exoplayer2.Tracks tracks)
            {
            }

            public void OnVideoSizeChanged(VideoSize videoSize)
            {
            }

            public void OnVolumeChanged(float volume)
            {
            }
        }
    }
    
    /// <summary>
    /// Fits the info panel over the player. Its height is capped at a quarter of the player's
    /// height, and its bottom margin is set to the controller bar's height so that the panel sits
    /// above the bar.
    /// </summary>
    public class GalleryVideoLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly PlayerView _video;
        private readonly ScrollView _info;
        
        public GalleryVideoLayoutListener(
            PlayerView video,
            ScrollView info)
        {
            _video = video;
            _info = info;
        }
        
        public void OnGlobalLayout()
        {
            var viewInfoLayoutParams = (RelativeLayout.LayoutParams)_info.LayoutParameters!;
            // Example: a player 1200 px tall gives a 300 px cap, so content 450 px tall is cut to
            // 300 and content 200 px tall keeps 200. A zero height means the view is not laid out
            // yet, and the height is then left alone.
            var maxHeight = (int)(_video.Height * 0.25f);
            var currentHeight = ((ViewGroup)_info)
                .GetChildAt(0)!.Height;
            
            if (currentHeight > 0 && maxHeight > 0)
            {
                viewInfoLayoutParams.Height = Math.Min(currentHeight, maxHeight);
            }

            try
            {
                // The lookups and casts into the player's controller layout can throw; any failure
                // falls back to a 160 dp bottom margin.
                var linearBottomBar = ((ViewGroup)_video
                    .FindViewById((int)Resource.Id.AspectRatioBottomBar)!)
                    .GetChildAt(0)!;
                linearBottomBar.SetBackgroundColor(Color.ParseColor("#a6000000"));
            
                // A zero bar height keeps the previous margin.
                if (linearBottomBar.Height > 0)
                {
                    viewInfoLayoutParams.BottomMargin = linearBottomBar.Height;
                }
            }
            catch
            {
                viewInfoLayoutParams.BottomMargin = ViewHelper.DpToPx(160);
            }

            // Reassigning the parameters applies the changed height and margin.
            _info.LayoutParameters = viewInfoLayoutParams;
        }
    }
}
