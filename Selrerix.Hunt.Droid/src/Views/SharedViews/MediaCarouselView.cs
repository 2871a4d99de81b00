/*
 * Hosts a MediaCarouselViewPager that fills the frame and controls video playback for its pages.
 * When a page is selected, the video on that page restarts from the beginning and plays, while
 * every other instantiated video page pauses. When the view stops being visible, the current
 * page's video pauses. Disposal stops, releases and disposes each player still attached. Pages are
 * found with FindViewWithTag using the page position, which the adapter stores in each
 * PlayerView's Tag. Every constructor runs Initialize, so the pager exists before the ViewAdapter
 * setter or any handler touches it.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Extensions;
using Selrerix.Mobile.Droid.Infrastructure;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Text;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.UI;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Video;
using Glide = Bumptech.Glide.Glide;
using ExoMetadata = Com.Google.Android.Exoplayer2.Metadata.Metadata;
using PhotoView = ImageViews.Photo.PhotoView;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class MediaCarouselView : FrameLayout
    {
        private MediaCarouselViewPager _viewPager = null!;
        private MediaCarouselViewAdapter _viewAdapter = null!;
        
        public MediaCarouselView(
            Context context)
            : base(context)
        {
            Initialize();
        }
        
        public MediaCarouselView(
            Context context,
            IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }
        
        public MediaCarouselView(
            Context context,
            IAttributeSet attrs,
            int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }
        
        public MediaCarouselViewPager ViewPager => _viewPager;

        /// <summary>
        /// Assigning a new adapter disposes the previous one first, so the carousel owns whichever
        /// adapter it holds and a replaced adapter should not be reused. Handing the adapter to the
        /// pager makes the pager rebuild its pages from it.
        /// </summary>
        public MediaCarouselViewAdapter ViewAdapter 
        {
            get => _viewAdapter;
            set
            {
                _viewAdapter?.Dispose();
                _viewAdapter = null;
                _viewAdapter = value;
                _viewPager.Adapter = _viewAdapter;
            }
        }

        private void Initialize()
        {
            _viewPager = new MediaCarouselViewPager(Context);
            _viewPager.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _viewPager.PageSelected += OnPageSelected;
            AddView(_viewPager);
        }
        
        /// <summary>
        /// Base disposal runs before the players are released. The PageSelected handler is removed,
        /// and the adapter is disposed so that it drops its subscription to the item collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            
            if (disposing)
            {
                HandleVideoPlaybackOnDispose();
                _viewPager.PageSelected -= OnPageSelected;
                _viewAdapter?.Dispose();
            }
        }

        /// <summary>
        /// This only ever pauses: becoming visible again does not resume playback here, and
        /// playback restarts on the next page selection.
        /// </summary>
        protected override void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            HandleVideoPlaybackOnVisibilityChange(visibility);
        }
        
        private void OnPageSelected(object? sender, ViewPager.PageSelectedEventArgs e)
        {
            HandleVideoPlaybackOnPageChange();
        }
        
        /// <summary>
        /// Example with three items when page 1 is selected: the player tagged 1 seeks to 0 and
        /// plays, and the players tagged 0 and 2 pause. Positions the pager has not instantiated
        /// are not found, and image pages return an ImageView, so both are skipped. Playback starts
        /// here regardless of the item's Autoplay setting.
        /// </summary>
        private void HandleVideoPlaybackOnPageChange()
        {
            var count = _viewAdapter.Items.Count();
            if (count == 0)
            {
                return;
            }
            
            for (var i = 0; i < count; i++)
            {
                var tag = _viewPager.FindViewWithTag(i);
                if (tag is PlayerView playerView)
                {
                    var position = (int)playerView.Tag;
                    if (position == _viewPager.CurrentItem)
                    {
                        playerView.Player.SeekTo(0);
                        playerView.Player.PlayWhenReady = true;
                    }
                    else
                    {
                        playerView.Player.PlayWhenReady = false;
                    }
                }
            }
        }
        
        private void HandleVideoPlaybackOnVisibilityChange(ViewStates visibility)
        {
            var currentIndex = _viewPager.CurrentItem;
            var tag = _viewPager.FindViewWithTag(currentIndex);
            if (tag is PlayerView playerView && visibility != ViewStates.Visible)
            {
                playerView.Player.PlayWhenReady = false;
            }
        }
        
        /// <summary>
        /// Each player found is paused, released and disposed, and then its PlayerView is disposed.
        /// A null or empty item list returns early.
        /// </summary>
        private void HandleVideoPlaybackOnDispose()
        {
            if (_viewAdapter?.Items == null)
            {
                return;
            }

            var count = _viewAdapter.Items.Count();
            if (count == 0)
            {
                return;
            }
            
            for (var i = 0; i < count; i++)
            {
                var tag = _viewPager.FindViewWithTag(i);
                if (tag is PlayerView playerView)
                {
                    playerView.Player.PlayWhenReady = false;
                    playerView.Player.Release();
                    playerView.Player.Dispose();
                    playerView.Dispose();
                }
            }
        }
    }
}
