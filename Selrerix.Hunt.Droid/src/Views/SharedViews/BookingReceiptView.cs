/*
 * Bound frame control for a booking receipt. Its three constructors only forward to
 * MvxFrameControl, so the bound template does all the rendering.
 */
using System;
using Android.Content;
using Android.Util;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Commands;
using Color = Android.Graphics.Color;
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class BookingReceiptView : MvxFrameControl
    {
        public BookingReceiptView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        { }

        public BookingReceiptView(
            int templateId,
            Context context,
            IAttributeSet attrs)
            : base(templateId, context, attrs)
        { }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance.
        /// </summary>
        protected BookingReceiptView(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

    }
}
