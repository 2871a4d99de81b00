/*
 * Two-way binding between a bool and an EditText's focus and soft keyboard. A value from the
 * source is acted on after a 300 ms delay posted to the view, and nothing happens in the layout
 * designer. A weak FocusChange subscription reports each gain or loss of focus back to the source,
 * and Dispose releases it.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.WeakSubscription;

using Xamarin.RangeSlider;


namespace Selrerix.Hunt.Droid.Binders
{
    public class TextViewFocusBinding
        : MvxAndroidTargetBinding
    {
        private IDisposable _subscription;

        public TextViewFocusBinding(object target)
            : base(target)
        {
        }

        protected EditText TextField => Target as EditText;
        public override Type TargetValueType => typeof (bool);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (TextField is null)
            {
                return;
            }

            // The value must be a boxed bool, and null throws on this cast.
            var hasFocus = (bool) value;

            // True requests focus and shows the keyboard; false hides it only when the field is
            // focused outside the designer, otherwise false does nothing.
            if (hasFocus && !TextField.IsInEditMode)
            {
                // Runs 300 ms later on the view; focus is requested only then, not during this
                // call.
                TextField.PostDelayed(() =>
                {
                    TextField.RequestFocus();
                    // The input method service is fetched through the field's own context each
                    // time the delayed action runs.
                    var inputMethodManager = (InputMethodManager)TextField.Context.GetSystemService(Android.Content.Context.InputMethodService);
                    inputMethodManager.ShowSoftInput(TextField, ShowFlags.Implicit);
                }, 300);
            }
            else if (!hasFocus && !TextField.IsInEditMode && TextField.HasFocus)
            {
                TextField.PostDelayed(() =>
                {
                    var inputMethodManager = (InputMethodManager)TextField.Context.GetSystemService(Android.Content.Context.InputMethodService);
                    // Uses the field's window token, so the keyboard is hidden for the window
                    // holding this field.
                    inputMethodManager.HideSoftInputFromWindow(TextField.WindowToken, HideSoftInputFlags.None);
                }, 300);
            }
        }

        public override void SubscribeToEvents()
        {
            if (TextField is null)
            {
                return;
            }

            // Subscribes through the View-level FocusChange event, so the handler receives
            // View.FocusChangeEventArgs.
            _subscription = TextField.WeakSubscribe<View, View.FocusChangeEventArgs>(
                nameof(TextField.FocusChange),
                HandleFocus);
        }

        private void HandleFocus(object sender, View.FocusChangeEventArgs e)
        {
            if (TextField is null)
            {
                return;
            }

            // Focus requested by the true branch also comes back here, so the source receives true
            // again.
            FireValueChanged(e.HasFocus);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _subscription?.Dispose();
                _subscription = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
