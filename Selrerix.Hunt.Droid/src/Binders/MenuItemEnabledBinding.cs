/*
 * One-way binding that enables or disables an Android menu item from a bool. SetValue is
 * overridden to call SetEnabled on the bound item directly, and SetValueImpl does the same for the
 * target it is given.
 */
using System;

using Android.Views;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Xamarin.RangeSlider;

using IMenuItem = Android.Views.IMenuItem;


namespace Selrerix.Hunt.Droid.Binders
{
    public class MenuItemEnabledBinding
        : MvxConvertingTargetBinding
    {
        protected IMenuItem MenuItem => Target as IMenuItem;
        public override Type TargetValueType => typeof (bool);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MenuItemEnabledBinding(IMenuItem target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var item = target as IMenuItem;
            // The value must be a boxed bool, and null throws on this cast.
            var isEnabled = (bool) value;
            item.SetEnabled(isEnabled);
        }

        /// <summary>
        /// Works on the MenuItem property rather than a passed target.
        /// </summary>
        public override void SetValue(object value)
        {
            var isEnabled = (bool) value;
            MenuItem.SetEnabled(isEnabled);
        }
    }
}
