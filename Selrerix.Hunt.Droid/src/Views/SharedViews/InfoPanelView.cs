/*
 * An MvxFrameControl subclass with no members of its own. Its three constructors forward to the
 * base, and the one that takes a template id lets callers choose the layout to inflate.
 */
using System;
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class InfoPanelView : MvxFrameControl
    {
        public InfoPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public InfoPanelView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs)
        {
        }

        protected InfoPanelView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
