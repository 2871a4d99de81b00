/*
 * One-way binding that sets a menu item's title from a string and colors non-empty titles. Both
 * SetValue and SetValueImpl cast the value with as, so any non-string becomes null, and then pass
 * it to UpdateTitle.
 */
using System;

using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;

using AndroidX.Core.Content;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Xamarin.RangeSlider;

using Color = Android.Graphics.Color;

namespace Selrerix.Hunt.Droid.Binders
{
    public class MenuItemTextBinding
        : MvxConvertingTargetBinding
    {
        protected IMenuItem MenuItem => Target as IMenuItem;
        public override Type TargetValueType => typeof (string);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public MenuItemTextBinding(IMenuItem target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var item = target as IMenuItem;
            var title = value as string;
            UpdateTitle(title, item);
        }

        public override void SetValue(object value)
        {
            var title = value as string;
            UpdateTitle(title, MenuItem);
        }

        private void UpdateTitle(string title, IMenuItem item)
        {
            // Null, empty or non-string values all set the title to an empty string.
            if (string.IsNullOrEmpty(title))
            {
                item.SetTitle(string.Empty);
            }
            else
            {
                // The span covers the whole title, from 0 to Length, with no span flags, in the
                // primaryText color resolved through the application context.
                var spannableTitle = new SpannableString(title);
                var color = new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primaryText));
                spannableTitle.SetSpan(new ForegroundColorSpan(color), 0, title.Length, 0);
                item.SetTitle(spannableTitle);
            }
        }
    }
}
