/*
 * Sets an Android view's background from a bound integer drawable resource id, one-way from view
 * model to view; a null value or -1 clears the background to transparent instead of loading a
 * resource.
 */
using Android.Views;
using MvvmCross.Binding;

namespace Selrerix.Hunt.Droid.Binders
{
    public class BackgroundViewBinding : MvvmCross.Binding.Bindings.Target.MvxConvertingTargetBinding
    {
        protected View Layout => Target as View;

        public override System.Type TargetValueType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public BackgroundViewBinding(View target) : base(target) {}

        protected override void SetValueImpl(object target, object value)
        {
            var layout = target as View;
            // A null bound value becomes -1, so it takes the same transparent path as an explicit
            // -1.
            var resourceId = value != null
                    ? (int)value
                    : -1;
            UpdateBackground(layout, resourceId);
        }

        private void UpdateBackground(View layout, int resourceId)
        {
            if (resourceId == -1)
            {
                layout.SetBackgroundColor(Android.Graphics.Color.Transparent);
                return;
            }
            layout.SetBackgroundResource(resourceId);
        }
    }
}
