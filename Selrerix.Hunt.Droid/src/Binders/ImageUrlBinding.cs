/*
 * One-way binding that turns a string into an ImageView image. SetValueImpl converts the incoming
 * value to text with ToString and hands it to UpdateImage, which picks a source. Empty clears the
 * drawable, an absolute URI is loaded by Glide as a URL, an integer is loaded as an Android
 * resource id, and a relative URI is loaded as a local file.
 */
using System;

using Android.Graphics;
using Android.Widget;

using Bumptech.Glide;

using Java.IO;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;


namespace Selrerix.Hunt.Droid.Binders
{
    public class ImageUrlBinding
        : MvxConvertingTargetBinding
    {
        protected ImageView Layout => Target as ImageView;
        public override Type TargetValueType => typeof (string);
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public ImageUrlBinding(ImageView target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var layout = target as ImageView;
            var data = value?.ToString();
            UpdateImage(layout, data);
        }

        private void UpdateImage(ImageView layout, string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                layout.SetImageDrawable(null);
            }
            else
            {
                // The absolute-URI test runs first, so a URL is never taken for a number or a file
                // path.
                if (Uri.IsWellFormedUriString(data, UriKind.Absolute))
                {
                    Glide.With(Android.App.Application.Context).Load(data).Into(layout);
                    return;
                }

                // "0" or a negative number returns without touching the view, so the previous
                // image stays.
                if (int.TryParse(data, out int resourceId))
                {
                    if (resourceId > 0)
                    {
                        Glide.With(Android.App.Application.Context).Load(resourceId).Into(layout);
                    }

                    return;
                }

                // A string matching none of the cases leaves the current image unchanged.
                if (Uri.IsWellFormedUriString(data, UriKind.Relative))
                {
                    Glide.With(Android.App.Application.Context).Load(new Java.IO.File(data)).Into(layout);
                }
            }
        }
    }
}
