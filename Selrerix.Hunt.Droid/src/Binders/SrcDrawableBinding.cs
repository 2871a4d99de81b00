/*
 * One-way binding that sets an ImageView's picture from an Android drawable resource id, with -1
 * meaning no image.
 */
using System;
using System.Reflection.Emit;

using Android.Content.Res;
using Android.Locations;
using Android.Text;
using Android.Widget;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;


namespace Selrerix.Hunt.Droid.Binders
{
    public class SrcDrawableBinding
        : MvxConvertingTargetBinding
    {
        protected ImageView Layout => Target as ImageView;
        public override Type TargetValueType => typeof (int);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public SrcDrawableBinding(ImageView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var layout = target as ImageView;
            // Null maps to -1, the value UpdateImage treats as no image; a non-int value throws on
            // the cast.
            var resourceId = value == null ? -1 : (int) value;
            UpdateImage(layout, resourceId);
        }

        private void UpdateImage(ImageView layout, int resourceId)
        {
            // Only -1 clears the image; 0 or any other negative id is passed to SetImageResource
            // as it is.
            if (resourceId == -1)
            {
                layout.SetImageBitmap(null);
            }
            else
            {
                layout.SetImageResource(resourceId);
            }
        }
    }
}
