/*
 * Base class for horizontal carousels, whose subclasses supply the adapter, the item layout and
 * the footer layout. When the content is set, OnContentSet wires the recycler view with the
 * decorator, a horizontal DataLayoutManager and the subclass adapter, then applies the stored
 * colors. Colors may be set before the content exists. They are kept in fields, and the styling
 * methods have no effect until the views have been found.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Widget;
using Java.Lang;
using Java.Lang.Reflect;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public abstract class DataCarouselView : MvxFrameControl
    {
        private MvxRecyclerView _dataRecyclerView;

        private TextView _emptyText;

        /// <summary>
        /// Only SetScrollbarBackground sets this field. When it has a value, it wins over the tint
        /// color for the scrollbar track.
        /// </summary>
        private Color? _scrollTintColor;

        private Color? _tintColor;

        public abstract DataCarouselAdapter Adapter { get; }

        public abstract int ItemLayoutId { get; }

        public abstract int FooterLayoutId { get; }

        public DataCarouselView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DataCarouselView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context,
            attrs)
        {
        }

        protected DataCarouselView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public virtual Color? TintColor
        {
            get => _tintColor;
            set
            {
                _tintColor = value;

                // The track color falls back from the explicit scrollbar color to the tint, then
                // to black. For example, after SetScrollbarBackground(blue), setting the tint to
                // red leaves the track blue and only recolors the empty text.
                StyleScrollbar(_scrollTintColor ?? _tintColor ?? Color.Black);
                StyleEmptyText();
            }
        }

        public bool ShowFooter { get; set; }

        public IMvxCommand FooterClickCommand { get; set; }

        protected override void OnContentSet()
        {
            base.OnContentSet();

            _dataRecyclerView = Content.FindViewById<MvxRecyclerView>(Resource.Id.recycler_view);

            _dataRecyclerView.SetItemAnimator(null);

            _dataRecyclerView.AddItemDecoration(new DataCarouselItemDecorator());

            _dataRecyclerView.SetLayoutManager(new DataLayoutManager(Context, LinearLayoutManager.Horizontal, false));

            _dataRecyclerView.Adapter = Adapter;

            _emptyText = Content.FindViewById<TextView>(Resource.Id.empty_desc);

            StyleScrollbar(_scrollTintColor ?? _tintColor ?? Color.Black);
            StyleEmptyText();
        }

        public void SetScrollbarBackground(Color color)
        {
            _scrollTintColor = color;

            StyleScrollbar(color);
        }

        private void StyleScrollbar(Color color)
        {
            if (_dataRecyclerView == null)
            {
                return;
            }

            // From Android 10 on, the track drawable is a public property. Earlier versions reach
            // the View's private scroll cache through reflection.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                _dataRecyclerView.HorizontalScrollbarTrackDrawable = new ColorDrawable(color);
            }
            else
            {
                // Walks View.mScrollCache to its scrollBar and calls setHorizontalTrackDrawable on
                // it. A failure at any step is logged at debug level, and the track keeps its
                // current look.
                try
                {
                    Field field = Class.FromType(typeof(Android.Views.View)).GetDeclaredField("mScrollCache");

                    field.Accessible = true;

                    Java.Lang.Object scrollCache = field.Get(_dataRecyclerView);

                    Field scrollBarField = scrollCache.Class.GetDeclaredField("scrollBar");

                    scrollBarField.Accessible = true;

                    Java.Lang.Object scrollBar = scrollBarField.Get(scrollCache);

                    Method method = scrollBar.Class.GetDeclaredMethod("setHorizontalTrackDrawable",
                        Class.FromType(typeof(Drawable)));

                    method.Accessible = true;

                    method.Invoke(scrollBar, new ColorDrawable(color));
                }
                catch
                {
                    Android.Util.Log.Debug("DataCarousel", "Couldn`t set scroll bar color");
                }
            }
        }

        private void StyleEmptyText()
        {
            if (_emptyText != null)
            {
                // The empty text uses only the tint, or black when none is set, and ignores the
                // scrollbar color.
                _emptyText.SetTextColor(_tintColor ?? Color.Black);
            }
        }
    }
}
