/*
 * Shows a reason picker for one of five cancel or decline actions and sends the chosen reason to
 * the bookings service. Prepare reads the booking id, key and CancelBookingType, sets the title
 * and builds the reason list with the free-text entry appended last. Submit then checks the choice
 * and calls the service method that matches the type. Prepare must run before Submit, because the
 * stored id, key and type are only filled there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    /// <summary>
    /// Asks for a reason, then cancels or declines a booking or a date change request, for the
    /// hunter or the outfitter as CancelBookingType says. On success the screen closes and
    /// BookingCanceledEvent tells the booking details screen, which shows the notice.
    /// </summary>
    public class BookingCancelViewModel : PageViewModel<BookingCancelViewRequest>
    {
        private const string OtherReasonTitle = "Other reason";

        private readonly IBookingsService _bookingsService;

        /// <summary>
        /// Set once in Prepare and read by Submit; the key goes only to the hunter-side service
        /// calls.
        /// </summary>
        private string _bookingId;
        private string _key;
        private CancelBookingType _cancelBookingType;

        private string _title;
        /// <summary>
        /// Starts with the free-text entry alone, so IsOtherReasonSelected can call Last() before
        /// Prepare replaces the list; on an empty list Last() would throw.
        /// </summary>
        private IList<string> _reasons = new List<string> { OtherReasonTitle };
        private string _selectedReason;
        private string _otherReason;
        private MvxInteraction<bool> _otherReasonFocusInteraction;

        public BookingCancelViewModel(IBookingsService bookingsService)
        {
            _bookingsService = bookingsService;

            SubmitCommand = CreateLongOperationCommand(nameof(SubmitCommand), Submit, "Please wait...");
            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// The "other" reason is always last: the view selects it when its text box gets focus.
        /// </summary>
        public IList<string> Reasons
        {
            get => _reasons;
            private set => SetProperty(ref _reasons, value);
        }

        /// <summary>
        /// Choosing the "other" reason puts the focus on its text box; any other reason hides the
        /// keyboard.
        /// </summary>
        public string SelectedReason
        {
            get => _selectedReason;
            set
            {
                if (SetProperty(ref _selectedReason, value))
                {
                    // Raises true when the free-text entry is now chosen and false otherwise.
                    // Nothing is raised until the view has read OtherReasonFocusInteraction and so
                    // created the interaction.
                    _otherReasonFocusInteraction?.Raise(IsOtherReasonSelected);
                }
            }
        }

        public string OtherReason
        {
            get => _otherReason;
            set => SetProperty(ref _otherReason, value);
        }

        public IMvxInteraction<bool> OtherReasonFocusInteraction => _otherReasonFocusInteraction ??= new MvxInteraction<bool>();

        /// <summary>
        /// Compares by string with the last entry, so the free-text entry must stay last and no
        /// fixed reason may share its text; a null selection counts as not other.
        /// </summary>
        private bool IsOtherReasonSelected => _selectedReason != null && _selectedReason == _reasons.Last();

        public override void Prepare(BookingCancelViewRequest parameter)
        {
            base.Prepare(parameter);

            _bookingId = parameter.BookingId;
            _key = parameter.Key;
            _cancelBookingType = parameter.CancelBookingType;

            // OutfitterDecline gets its own title, both move declines share one, and HunterCancel
            // and OutfitterCancel fall to the default.
            Title = _cancelBookingType switch
            {
                CancelBookingType.OutfitterDecline => "Decline booking",
                CancelBookingType.HunterDeclineMove or CancelBookingType.OutfitterDeclineMove => "Decline new dates",
                _ => "Cancel booking"
            };

            // The default branch serves OutfitterCancel and any other value.
            var reasons = _cancelBookingType switch
            {
                CancelBookingType.HunterCancel => new List<string> { "My plans have changed", "I found another hunt", "The price is too high" },
                CancelBookingType.HunterDeclineMove => new List<string> { "The new dates don't suit me", "I can't change my travel plans" },
                CancelBookingType.OutfitterDecline => new List<string> { "The dates are not available", "The hunt is fully booked" },
                CancelBookingType.OutfitterDeclineMove => new List<string> { "The new dates are not available" },
                _ => new List<string> { "The dates are no longer available", "The hunt is no longer available", "The hunter asked to cancel" }
            };
            // Appended after the fixed reasons so that it is the last entry, which is the one
            // IsOtherReasonSelected checks.
            reasons.Add(OtherReasonTitle);
            Reasons = reasons;
        }


        public IMvxAsyncCommand SubmitCommand { get; private set; }

        private async Task Submit()
        {
            // With the free-text entry chosen and OtherReason made of spaces only, Trim gives an
            // empty string and the second check below fails; with a fixed reason its text is used
            // unchanged.
            var reason = IsOtherReasonSelected ? OtherReason?.Trim() : SelectedReason;

            // No selection is reported first, so an empty free-text box only gets its own message
            // once a reason is chosen.
            if (SelectedReason == null)
            {
                UserInteraction.ShowError("Please select a reason");
                return;
            }

            if (string.IsNullOrEmpty(reason))
            {
                UserInteraction.ShowError("Please describe your reason");
                return;
            }

            // Hunter calls pass the key along with the id; outfitter calls send only the id and
            // the reason. If a call throws, the exception leaves Submit and the close below is
            // skipped.
            switch (_cancelBookingType)
            {
                case CancelBookingType.HunterCancel:
                    await _bookingsService.CancelHunterBooking(_bookingId, _key, reason);
                    break;
                case CancelBookingType.HunterDeclineMove:
                    await _bookingsService.DeclineMoveHunterBooking(_bookingId, _key, reason);
                    break;
                case CancelBookingType.OutfitterCancel:
                    await _bookingsService.CancelOutfitterBooking(_bookingId, reason);
                    break;
                case CancelBookingType.OutfitterDecline:
                    await _bookingsService.DeclineOutfitterBooking(_bookingId, reason);
                    break;
                case CancelBookingType.OutfitterDeclineMove:
                    await _bookingsService.DeclineMoveOutfitterBooking(_bookingId, reason);
                    break;
            }

            await CloseWithEvent(new BookingCanceledEvent(this, _bookingId, _cancelBookingType));
        }


        public IMvxAsyncCommand CloseCommand { get; private set; }

        /// <summary>
        /// Leaves without raising BookingCanceledEvent, so the details screen is not told.
        /// </summary>
        private async Task Close()
        {
            await NavigationService.Close(this);
        }
    }
}
