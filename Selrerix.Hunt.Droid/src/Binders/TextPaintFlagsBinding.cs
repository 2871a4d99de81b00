/*
 * One-way binding that adds a sequence of PaintFlags to a TextView's paint flags. Null or
 * non-enumerable values are ignored, and the flags already on the view are kept.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Text;
using Android.Widget;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using AndroidTextView = Android.Widget.TextView;

namespace Selrerix.Hunt.Droid.Binders
{
    public class TextPaintFlagsBinding
        : MvxConvertingTargetBinding
    {
        protected AndroidTextView Layout => Target as AndroidTextView;
        public override Type TargetValueType => typeof (IEnumerable<PaintFlags>);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public TextPaintFlagsBinding(AndroidTextView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var textView = target as AndroidTextView;

            // Null stops here and leaves the current flags as they are.
            if (value == null)
            {
                return;
            }

            var flags = value as IEnumerable<PaintFlags>;

            if (flags == null)
            {
                return;
            }

            UpdateFlags(textView, flags);
        }

        private void UpdateFlags(AndroidTextView textView, IEnumerable<PaintFlags> flags)
        {
            // Flags are ORed in and never removed, so binding [UnderlineText] and then
            // [StrikeThruText] leaves both set; an empty sequence changes nothing.
            foreach (var flag in flags)
            {
                textView.PaintFlags = textView.PaintFlags | flag;
            }
        }
    }
}
