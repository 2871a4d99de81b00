/*
 * Testimonial carousel built on DataCarouselView. It supplies the testimonial card and footer
 * layouts and a DataCarouselAdapter that is created lazily and then reused.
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
    public class TestimonialsCarouselView : DataCarouselView
    {
        #region Constructors

        public TestimonialsCarouselView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TestimonialsCarouselView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs) { }

        /// <summary>
        /// Constructor the Xamarin runtime uses when it wraps an existing Java object.
        /// </summary>
        protected TestimonialsCarouselView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion

        #region Properties

        private DataCarouselAdapter _testimonialsAdapter;

        /// <summary>
        /// Built on first read and cached, so every later read returns the same adapter.
        /// BindingContext must be set and Android-specific when Adapter is first read, or the cast
        /// fails.
        /// </summary>
        public override DataCarouselAdapter Adapter => _testimonialsAdapter ?? (_testimonialsAdapter = new DataCarouselAdapter(this, (IMvxAndroidBindingContext)BindingContext));

        public override int ItemLayoutId => Resource.Layout.item_testimonial_card;

        public override int FooterLayoutId => Resource.Layout.item_testimonial_footer_card;

        #endregion
    }
}
