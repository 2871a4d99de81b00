using System.Collections.Generic;
using System.Linq;
using Selrerix.Hunt.Dto.Bookings;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    /// <summary>
    /// The extra paid services of a booking receipt, each with its price in the booking currency.
    /// ExtraPaidServicesTextConverter turns it into the receipt's text.
    /// </summary>
    public class BookingExtraPaidServicesViewModel : MvxViewModel
    {
        public BookingExtraPaidServicesViewModel(Currency currency, IList<BookingExtraPaidServiceDto> extraPaidServices)
        {
            // A missing list gives no services; the converter then shows nothing.
            ExtraPaidServices = extraPaidServices?
                .Select(x => new PaidServiceViewModel(x.Name, x.Description, new PriceViewModel(currency, x.Amount)))
                .ToList() ?? new List<PaidServiceViewModel>();
        }

        public IList<PaidServiceViewModel> ExtraPaidServices { get; }

        public class PaidServiceViewModel
        {
            public PaidServiceViewModel(string name, string description, PriceViewModel amount)
            {
                Name = name;
                // The converter measures the description, so it is never null.
                Description = description ?? string.Empty;
                Amount = amount;
            }

            public string Name { get; }

            public string Description { get; }

            public PriceViewModel Amount { get; }
        }
    }
}
