/*
 * Fullscreen gallery screen. It creates a fullscreen MediaCarouselViewAdapter, gives it to the
 * MediaCarouselView, and binds the toolbar title, the adapter's CurrentIndex and Items, and the
 * pager's CurrentItem to MediaGalleryViewModel. Page swipes write the new position back to the
 * view model, a tap on a page toggles the toolbar, zooming hides it, and the share menu item runs
 * the view model's share command. OnDestroy removes the event subscriptions and disposes the
 * carousel, which releases the players and disposes the adapter.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager.Widget;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    [Activity(
        Label = "@string/app_name", 
        Theme = "@style/AppTheme.Fullscreen")]
    public class MediaGalleryActivity : Activity<MediaGalleryViewModel>
    {
        private Toolbar _toolbar = null!;
        private MediaCarouselView _mediaCarousel = null!;
        private MediaCarouselViewAdapter _mediaAdapter = null!;

        protected override int LayoutResource => Resource.Layout.activity_media_gallery;
        
        protected override int? OptionsMenuResource => Resource.Menu.menu_detail_info_fullscreen;

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            _toolbar = this.FindViewById<Toolbar>(Resource.Id.Toolbar)!;
            _mediaAdapter = new MediaCarouselViewAdapter(fullscreen: true);
            _mediaAdapter.ItemTapped += OnItemTapped;
            _mediaAdapter.ItemScaled += OnItemScaled;
            _mediaCarousel = this.FindViewById<MediaCarouselView>(Resource.Id.MediaCarouselView)!;
            _mediaCarousel.ViewAdapter = _mediaAdapter;
            _mediaCarousel.ViewPager.PageSelected += OnPageSelected;
            
            // Setup bindings
            this.CreateBinding(_toolbar)
                .For(v => v.Title)
                .To<MediaGalleryViewModel>(vm => vm.Title)
                .Apply();
            
            // CurrentIndex is bound before Items, so the adapter already knows which page may
            // autoplay when setting Items triggers the page rebuild.
            this.CreateBinding(_mediaCarousel.ViewAdapter)
                .For(v => v.CurrentIndex)
                .To<MediaGalleryViewModel>(vm => vm.CurrentIndex)
                .Apply();
            
            this.CreateBinding(_mediaCarousel.ViewAdapter)
                .For(v => v.Items)
                .To<MediaGalleryViewModel>(vm => vm.MediaItems)
                .Apply();
            
            this.CreateBinding(_mediaCarousel.ViewPager)
                .For(v => v.CurrentItem)
                .To<MediaGalleryViewModel>(vm => vm.CurrentIndex)
                .Apply();
        }

        /// <summary>
        /// Disposing the carousel also disposes _mediaAdapter, so the adapter must not be used
        /// after this point.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            
            _mediaAdapter.ItemTapped -= OnItemTapped;
            _mediaAdapter.ItemScaled -= OnItemScaled;
            _mediaCarousel.ViewPager.PageSelected -= OnPageSelected;
            _mediaCarousel.Dispose();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            
            SupportActionBar!.SetHomeAsUpIndicator(Resource.Drawable.ic_close);
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.OptionsMenuShare)
            {
                ViewModel.ShareCommand.Execute();
                return true;
            }
            
            return base.OnOptionsItemSelected(item);
        }
        
        /// <summary>
        /// Copies each swiped-to position into the view model's CurrentIndex.
        /// </summary>
        private void OnPageSelected(object? sender, ViewPager.PageSelectedEventArgs e)
        {
            ViewModel.CurrentIndex = e.Position;
        }

        private void OnItemTapped(object? sender, EventArgs e)
        {
            // isVisible is the inverse of the toolbar's current state, so each tap on a photo or
            // video flips it.
            var isVisible = _toolbar.Visibility != ViewStates.Visible;
            _toolbar.SetVisibilityAnimated(isVisible);
        }
        
        private void OnItemScaled(object? sender, EventArgs e)
        {
            // Zooming only hides the toolbar; it is shown again only by a later tap.
            if (_toolbar.Visibility == ViewStates.Visible)
            {
                _toolbar?.SetVisibilityAnimated(false);
            }
        }
    }
}
