/*
 * Horizontal carousel of video cards built on DataCarouselView. It supplies the video card and
 * footer layouts and a lazily created DataCarouselAdapter. Once the content view is set, it turns
 * the inner shimmer list horizontal and gives it the big-square shimmer item layout.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class VideosCarouselView : DataCarouselView
    {
        #region Constructors

        public VideosCarouselView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public VideosCarouselView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs) { }

        protected VideosCarouselView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion

        #region Properties

        private DataCarouselAdapter _videosAdapter;

        /// <summary>
        /// Created on first read and reused afterwards. Requires the binding context to be
        /// Android-specific at that point.
        /// </summary>
        public override DataCarouselAdapter Adapter => _videosAdapter ?? (_videosAdapter = new DataCarouselAdapter(this, (IMvxAndroidBindingContext)BindingContext));

        public override int ItemLayoutId => Resource.Layout.item_video_card;

        public override int FooterLayoutId => Resource.Layout.item_video_footer_card;

        #endregion

        #region Methods

        protected override void OnContentSet()
        {
            base.OnContentSet();

            // Runs after the base has set Content; the content must contain rv_list, or the next
            // line throws.
            var rvList = Content.FindViewById<ShimmerRecyclerView>(Resource.Id.rv_list);
            // Horizontal, so the cards and their shimmer placeholders scroll sideways in one row.
            rvList.Orientation = LinearLayoutManager.Horizontal;
            rvList.ItemLayoutId = Resource.Layout.item_shimmer_big_square_card;
        }

        #endregion
    }
}
