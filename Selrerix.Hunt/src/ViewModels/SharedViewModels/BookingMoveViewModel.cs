using System;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    /// <summary>
    /// Proposes a new arrival date for a booking, with a remark, for the hunter or the outfitter
    /// as UserRole says; the other side then confirms or declines it. On success the screen
    /// closes and BookingMovedEvent tells the booking details screen, which shows the notice.
    /// </summary>
    public class BookingMoveViewModel : PageViewModel<BookingMoveViewRequest>
    {
        private readonly IBookingsService _bookingsService;

        private string _bookingId;
        private string _key;
        private bool _byOutfitter;

        private DateTime _arrivalDate;
        private DateTime? _newArrivalDate;
        private string _comment;

        public BookingMoveViewModel(IBookingsService bookingsService)
        {
            _bookingsService = bookingsService;

            SelectArrivalDateCommand = CreateAsyncCommand(nameof(SelectArrivalDateCommand), SelectArrivalDate);
            SubmitCommand = CreateLongOperationCommand(nameof(SubmitCommand), Submit, "Please wait...");
            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        /// <summary>
        /// The booking's current arrival date.
        /// </summary>
        public DateTime ArrivalDate
        {
            get => _arrivalDate;
            private set => SetProperty(ref _arrivalDate, value);
        }

        public DateTime? NewArrivalDate
        {
            get => _newArrivalDate;
            set => SetProperty(ref _newArrivalDate, value);
        }

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        public override void Prepare(BookingMoveViewRequest parameter)
        {
            base.Prepare(parameter);

            _bookingId = parameter.BookingId;
            _key = parameter.Key;
            _byOutfitter = string.Equals(parameter.UserRole, "Outfitter", StringComparison.OrdinalIgnoreCase);
            ArrivalDate = parameter.ArrivalDate;
        }


        public IMvxAsyncCommand SelectArrivalDateCommand { get; private set; }

        private async Task SelectArrivalDate()
        {
            // The picker starts at the current arrival date; only future days can be chosen.
            var date = await UserInteraction.SelectDate("Select new arrival date", NewArrivalDate ?? ArrivalDate, DateTime.Today.AddDays(1));

            if (date.HasValue)
            {
                NewArrivalDate = date.Value.Date;
            }
        }


        public IMvxAsyncCommand SubmitCommand { get; private set; }

        private async Task Submit()
        {
            if (!NewArrivalDate.HasValue || NewArrivalDate.Value.Date == ArrivalDate.Date)
            {
                UserInteraction.ShowError("Please select a new arrival date");
                return;
            }

            var newDate = NewArrivalDate.Value.Date;

            if (_byOutfitter)
            {
                await _bookingsService.MoveOutfitterBooking(_bookingId, newDate, Comment);
            }
            else
            {
                await _bookingsService.MoveHunterBooking(_bookingId, _key, newDate, Comment);
            }

            await CloseWithEvent(new BookingMovedEvent(this, _bookingId, newDate, Comment));
        }


        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }
    }
}
