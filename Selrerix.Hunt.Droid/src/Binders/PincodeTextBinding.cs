/*
 * Two-way binding between a string and a Pinview's PIN. A value from the source either clears the
 * view or is written to Value when it differs. SubscribeToEvents weakly hooks AfterTextChanged on
 * each EditText child present at that moment, and each edit sends the Pinview's whole Value back
 * to the source. Dispose releases those subscriptions.
 */
using System;
using System.Collections.Generic;

using Android.Text;
using Android.Widget;

using Com.Goodiebag.Pinview;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.WeakSubscription;


namespace Selrerix.Hunt.Droid.Binders
{
    public class PincodeTextBinding
        : MvxConvertingTargetBinding
    {
        protected Pinview PinviewControl => Target as Pinview;
        public override Type TargetValueType => typeof (string);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        /// <summary>
        /// One weak subscription per EditText child; stays null until SubscribeToEvents runs.
        /// </summary>
        private List<IDisposable> _subscriptions;

        public PincodeTextBinding(Pinview target)
            : base(target)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            // A non-string value throws on this cast; null is allowed and handled as empty.
            var pincode = (string) value;

            if (pincode is null || pincode.Length <= 0)
            {
                CleanPinView();
            }
            else
            {
                // An equal value coming back from the source is not pushed into the view again.
                if (PinviewControl.Value != (string) value)
                {
                    PinviewControl.Value = pincode;
                }
            }
        }

        public override void SubscribeToEvents()
        {
            if (PinviewControl is null)
            {
                return;
            }

            _subscriptions = new List<IDisposable>();

            // Only children present now are hooked; boxes added later report nothing.
            for (int i = 0; i < PinviewControl.ChildCount; i++)
            {
                if (PinviewControl.GetChildAt(i) is EditText view)
                {
                    var subscription = view.WeakSubscribe<EditText, AfterTextChangedEventArgs>(nameof(view.AfterTextChanged), EditTextOnAfterTextChanged);
                    _subscriptions.Add(subscription);
                }
            }
        }

        private void CleanPinView()
        {
            // An already empty view is left alone, so its focus does not move.
            if (PinviewControl.Value != null && PinviewControl.Value.Length > 0)
            {
                PinviewControl.Value = string.Empty;

                for (int i = 0; i < PinviewControl.ChildCount; i++)
                {
                    if (PinviewControl.GetChildAt(i) is EditText view)
                    {
                        view.Text = null;

                        // After clearing, focus goes to the first box and is taken from the
                        // others.
                        if (i == 0)
                        {
                            view.RequestFocus();
                        }
                        else
                        {
                            view.ClearFocus();
                        }
                    }
                }
            }
        }


        private void EditTextOnAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Sends the combined Value of all boxes, not the text of the box that changed.
            this.FireValueChanged(PinviewControl.Value);
        }

        protected override void Dispose(bool isDisposing)
        {
            // The base class is disposed before the subscriptions are released and the list is
            // dropped.
            base.Dispose(isDisposing);

            if (isDisposing)
            {
                _subscriptions?.ForEach(x => x.Dispose());
                _subscriptions = null;
            }
        }
    }
}
