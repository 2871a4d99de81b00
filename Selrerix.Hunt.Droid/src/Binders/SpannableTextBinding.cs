/*
 * One-way binding that puts a styled ISpannable into a TextView's TextFormatted, so spans such as
 * colors or styles reach the view intact.
 */
using System;

using Android.Text;
using Android.Widget;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;


namespace Selrerix.Hunt.Droid.Binders
{
    public class SpannableTextBinding
        : MvxConvertingTargetBinding
    {
        protected TextView Layout => Target as TextView;
        public override Type TargetValueType => typeof (ISpannable);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public SpannableTextBinding(TextView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var layout = target as TextView;
            // A value that is not an ISpannable becomes null through the as cast, and that null is
            // passed on to TextFormatted.
            var text = value as ISpannable;
            UpdateText(layout, text);
        }

        private void UpdateText(TextView layout, ISpannable text)
        {
            layout.TextFormatted = text;
        }
    }
}
