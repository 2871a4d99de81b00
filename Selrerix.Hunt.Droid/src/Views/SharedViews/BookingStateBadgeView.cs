/*
 * Shows a booking state as a badge. Setting BadgeState stores the value and at once refreshes the
 * background, label and icon together. Each piece is picked by a check or switch on the stored
 * state, so the helpers must agree on the groups: WaitingApprove has the pending look, Approved
 * and Waiting share the approved look, and Cancelled and Rejected share the rejected look.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class BookingStateBadgeView : FrameLayout
    {
        private FrameLayout _root;

        private ImageView _icon;

        private TextView _text;

        private BookingState _badgeState;

        /// <summary>
        /// All three constructors run Initialize, so the child views exist before BadgeState can be
        /// set.
        /// </summary>
        public BookingStateBadgeView(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
            Initialize();
        }

        public BookingStateBadgeView(Context context) : base(context)
        {
            Initialize();
        }

        public BookingStateBadgeView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public BookingState BadgeState
        {
            get { return _badgeState; }
            set
            {
                _badgeState = value;
                UpdateBadgeState();
            }
        }

        /// <summary>
        /// When a parent is given and the layout is attached to it, Inflate returns that parent. So
        /// _root is this badge itself, and background changes land on it. The final refresh draws
        /// the default enum value, because no state has been assigned yet.
        /// </summary>
        private void Initialize()
        {
            _root =
                (FrameLayout)Inflate(Context, Resource.Layout.view_booking_badge, this);

            _icon = _root.FindViewById<ImageView>(Resource.Id.booking_status_icon);

            _text = _root.FindViewById<TextView>(Resource.Id.booking_status_text);

            UpdateBadgeState();
        }

        private void UpdateBadgeState()
        {
            _root.SetBackgroundResource(GetBackground());

            _text.Text = GetText();

            _icon.SetImageResource(GetIcon());
        }

        private string GetText()
        {
            // WaitingApprove gets fixed text, and every other state takes its text from the
            // DisplayName extension.
            if (_badgeState == BookingState.WaitingApprove)
            {
                return "Waiting confirmation";
            }

            return _badgeState.DisplayName();
        }

        private int GetBackground()
        {
            switch (_badgeState)
            {
                case BookingState.WaitingApprove:
                    return Resource.Drawable.badge_pending_back;
                case BookingState.Approved:
                case BookingState.Waiting:
                    return Resource.Drawable.badge_approved_back;
                case BookingState.Cancelled:
                case BookingState.Rejected:
                    return Resource.Drawable.badge_rejected_back;
                // Any state not listed here yields -1, in this method and in GetIcon alike.
                default:
                    return -1;
            }
        }

        private int GetIcon()
        {
            switch (_badgeState)
            {
                case BookingState.WaitingApprove:
                    return Resource.Drawable.ic_badge_pending;
                case BookingState.Approved:
                case BookingState.Waiting:
                    return Resource.Drawable.ic_badge_approved;
                case BookingState.Cancelled:
                case BookingState.Rejected:
                    return Resource.Drawable.ic_badge_rejected;
                default:
                    return -1;
            }
        }
    }
}
