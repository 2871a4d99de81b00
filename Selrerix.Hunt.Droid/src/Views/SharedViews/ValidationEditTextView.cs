/*
 * Edit text that shows its validation state with a trailing icon and a background. Setting Valid
 * stores the value and redraws at once: null shows no icon and the normal background, true shows
 * the valid icon, and false shows the invalid icon with the invalid background. Every constructor
 * loads the four drawables once. The InputType override puts back the default typeface for
 * password input types.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class ValidationEditTextView : AppCompatEditText
    {
        #region Constructor

        public ValidationEditTextView(Context context)
            : base(context)
        {
            Initialize();
        }

        public ValidationEditTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public ValidationEditTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        #endregion

        #region Properties

        private Drawable _validIcon;

        private Drawable _invalidIcon;

        private Drawable _validBackground;

        private Drawable _invalidBackground;

        /// <summary>
        /// Three states: null, meaning no state is shown, then true and false.
        /// </summary>
        private bool? _valid;

        public bool? Valid
        {
            get => _valid;
            set
            {
                _valid = value;
                // Redraws on every set, even when the value has not changed.
                UpdateValidState();
            }
        }

        #endregion

        #region Overrides

        public override InputTypes InputType
        {
            get => base.InputType;
            set
            {
                base.InputType = value;
                if (value.HasFlag(InputTypes.TextVariationVisiblePassword) || value.HasFlag(InputTypes.TextVariationPassword))
                {
                    // Android's TextView switches to a monospace typeface when a password input
                    // type is set. This restores the default typeface so password fields look like
                    // the other fields.
                    Typeface = Typeface.Default;
                }
            }
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            // Loaded once per instance, so UpdateValidState only swaps references that are already
            // held.
            _validIcon = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_valid);
            _invalidIcon = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_invalid);
            _validBackground = ContextCompat.GetDrawable(Context, Resource.Drawable.bg_edit_text);
            _invalidBackground = ContextCompat.GetDrawable(Context, Resource.Drawable.bg_edit_text_invalid);
        }

        private void UpdateValidState()
        {
            if (!_valid.HasValue)
            {
                // Example: Valid = null removes every compound drawable and restores the normal
                // background.
                SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                Background = _validBackground;
            }
            else if (_valid.GetValueOrDefault())
            {
                // The icon goes in the right-hand slot, the third argument, at its intrinsic size.
                SetCompoundDrawablesWithIntrinsicBounds(null, null, _validIcon, null);
                Background = _validBackground;
            }
            else if (_valid == false)
            {
                SetCompoundDrawablesWithIntrinsicBounds(null, null, _invalidIcon, null);
                Background = _invalidBackground;
            }
        }

        #endregion
    }
}
