/*
 * A carousel of hunts built on DataCarouselView. It names the item and footer layouts and creates
 * one HuntsCarouselAdapter on first access. Setting TintColor also records whether the tint is
 * dark. The adapter reads that flag while creating each holder to choose white or black text on a
 * tinted card.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class HuntsCarouselView : DataCarouselView
    {
        private HuntsCarouselAdapter _huntsAdapter;
        /// <summary>
        /// Starts as true, matching the value computed for a null tint.
        /// </summary>
        private bool _tintColorIsDark = true;

        public HuntsCarouselView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HuntsCarouselView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context,
            attrs)
        {
        }

        protected HuntsCarouselView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public override Color? TintColor
        {
            get { return base.TintColor; }
            set
            {
                base.TintColor = value;

                // No tint counts as dark. Otherwise, a color whose brightness is below 0.5 counts
                // as dark, and its text is drawn white.
                _tintColorIsDark = base.TintColor == null ? true : base.TintColor.Value.GetColorBrightness() < 0.5;
            }
        }

        public bool TintColorIsDark => _tintColorIsDark;

        /// <summary>
        /// The adapter is created once and cached, so repeated reads, including the one in
        /// OnContentSet, return the same instance.
        /// </summary>
        public override DataCarouselAdapter Adapter => 
            _huntsAdapter ?? (_huntsAdapter = new HuntsCarouselAdapter(this, (IMvxAndroidBindingContext)BindingContext));

        public override int ItemLayoutId => Resource.Layout.item_hunt_carousel;

        public override int FooterLayoutId => Resource.Layout.item_hunt_carousel_footer;
    }

    public class HuntsCarouselAdapter : DataCarouselAdapter
    {
        private readonly HuntsCarouselView _parentView;

        public HuntsCarouselAdapter(HuntsCarouselView parentView, IMvxAndroidBindingContext bindingContext) : base(
            parentView, bindingContext)
        {
            _parentView = parentView;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = base.OnCreateViewHolder(parent, viewType);

            // Colors are applied only when a holder is created, not when it is rebound, so holders
            // made before a TintColor change keep their earlier colors. The null checks skip item
            // views that are not a CardView and rows that lack one of these text views.
            if (_parentView.TintColor != null)
            {
                (viewHolder.ItemView as CardView)?.SetCardBackgroundColor(_parentView.TintColor.Value.ToArgb());
                
                (viewHolder.ItemView.FindViewById<TextView>(Resource.Id.booking_status_text))
                    ?.SetTextColor(_parentView.TintColorIsDark ? Color.White : Color.Black);
                
                (viewHolder.ItemView.FindViewById<TextView>(Resource.Id.hunt_theme_text))
                    ?.SetTextColor(_parentView.TintColorIsDark ? Color.White : Color.Black);
                
                (viewHolder.ItemView.FindViewById<TextView>(Resource.Id.hunt_task_text))
                    ?.SetTextColor(_parentView.TintColorIsDark ? Color.White : Color.Black);  
            }

            return viewHolder;
        }
    }
}
