/*
 * One-way binding that sets a TextView's text color from an Android Color value given by the
 * source.
 */
using System;

using Android.Content;
using Android.Graphics;

using Selrerix.Domain;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using AndroidColor = Android.Graphics.Color;
using AndroidTextView = Android.Widget.TextView;

namespace Selrerix.Hunt.Droid.Binders
{
    public class TextColorBinding
        : MvxConvertingTargetBinding
    {
        protected AndroidTextView Layout => Target as AndroidTextView;
        public override Type TargetValueType => typeof (AndroidColor );
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public TextColorBinding(AndroidTextView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var textView = target as AndroidTextView;
            // Null becomes Transparent, so a cleared source makes the text invisible rather than
            // keeping the old color.
            var color = value == null ? AndroidColor.Transparent : (AndroidColor) value;
            UpdateBackground(textView, color);
        }

        /// <summary>
        /// Sets only the text color; the view's background is left untouched.
        /// </summary>
        private void UpdateBackground(AndroidTextView textView, AndroidColor color)
        {
            textView.SetTextColor(color);
        }
    }
}
