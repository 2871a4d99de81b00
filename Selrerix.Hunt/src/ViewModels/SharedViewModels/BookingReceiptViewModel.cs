/*
 * Builds the text and price figures for a hunt booking receipt from server responses, for views to
 * bind to. There are two full Update overloads, one for an existing booking and one for a booking
 * still being set up from chosen parameters; both compute the same fields in the same way. The
 * third overload refreshes only the payment amounts and discount line after a price recalculation.
 * Every property has a private setter and raises change notification, so views see each field as
 * Update assigns it. The two helpers at the end build the discount and lodging lines from voucher
 * and headcount data.
 */
using System;
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Vouchers;
using Humanizer;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    /// <summary>
    /// Holds receipt fields that only the Update overloads in this class can set, so callers must
    /// use one of them to fill the receipt.
    /// </summary>
    public class BookingReceiptViewModel : MvxViewModel
    {
        private string _title;
        private string _location;
        private string _daysTotal;
        private string _datesDetails;
        private PriceViewModel _lodgingAmount;
        private string _lodgingDetails;
        private string _trophyTitle;
        private PriceViewModel _trophyAmount;
        private string _trophyDetails;
        private bool _packageTour;
        private string _packageDetails;
        private bool _extraPaidServicesIncluded;
        private BookingExtraPaidServicesViewModel _extraPaidServices;
        private PriceViewModel _todayAmount;
        private PriceViewModel _depositAmount;
        private string _depositDetails;
        private PriceViewModel _finalAmount;
        private string _finalDetails;
        private PriceViewModel _fullAmount;
        private string _fullDetails;
        private string _discountDetails;
        private bool _approximatePrice;
        private PriceViewModel _depositOriginAmount;
        private PriceViewModel _finalOriginAmount;
        private PriceViewModel _fullOriginAmount;

        public BookingReceiptViewModel()
        {
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string Location
        {
            get => _location;
            private set => SetProperty(ref _location, value);
        }

        public string DaysTotal
        {
            get => _daysTotal;
            private set => SetProperty(ref _daysTotal, value);
        }

        public string DatesDetails
        {
            get => _datesDetails;
            private set => SetProperty(ref _datesDetails, value);
        }

        public PriceViewModel LodgingAmount
        {
            get => _lodgingAmount;
            private set => SetProperty(ref _lodgingAmount, value);
        }

        public string LodgingDetails
        {
            get => _lodgingDetails;
            private set => SetProperty(ref _lodgingDetails, value);
        }

        public string TrophyTitle
        {
            get => _trophyTitle;
            private set => SetProperty(ref _trophyTitle, value);
        }

        public PriceViewModel TrophyAmount
        {
            get => _trophyAmount;
            private set => SetProperty(ref _trophyAmount, value);
        }

        public string TrophyDetails
        {
            get => _trophyDetails;
            private set => SetProperty(ref _trophyDetails, value);
        }

        public bool PackageTour
        {
            get => _packageTour;
            private set => SetProperty(ref _packageTour, value);
        }

        public string PackageDetails
        {
            get => _packageDetails;
            private set => SetProperty(ref _packageDetails, value);
        }

        public bool ExtraPaidServicesIncluded
        {
            get => _extraPaidServicesIncluded;
            private set => SetProperty(ref _extraPaidServicesIncluded, value);
        }

        public BookingExtraPaidServicesViewModel ExtraPaidServices
        {
            get => _extraPaidServices;
            private set => SetProperty(ref _extraPaidServices, value);
        }

        public PriceViewModel TodayAmount
        {
            get => _todayAmount;
            private set => SetProperty(ref _todayAmount, value);
        }

        public PriceViewModel DepositAmount
        {
            get => _depositAmount;
            private set => SetProperty(ref _depositAmount, value);
        }

        public string DepositDetails
        {
            get => _depositDetails;
            private set => SetProperty(ref _depositDetails, value);
        }

        public PriceViewModel FinalAmount
        {
            get => _finalAmount;
            private set => SetProperty(ref _finalAmount, value);
        }

        public string FinalDetails
        {
            get => _finalDetails;
            private set => SetProperty(ref _finalDetails, value);
        }

        public PriceViewModel FullAmount
        {
            get => _fullAmount;
            private set => SetProperty(ref _fullAmount, value);
        }

        public string FullDetails
        {
            get => _fullDetails;
            private set => SetProperty(ref _fullDetails, value);
        }

        public string DiscountDetails
        {
            get => _discountDetails;
            private set => SetProperty(ref _discountDetails, value);
        }

        public bool ApproximatePrice
        {
            get => _approximatePrice;
            private set => SetProperty(ref _approximatePrice, value);
        }

        public PriceViewModel DepositOriginAmount
        {
            get => _depositOriginAmount;
            private set => SetProperty(ref _depositOriginAmount, value);
        }

        public PriceViewModel FinalOriginAmount
        {
            get => _finalOriginAmount;
            private set => SetProperty(ref _finalOriginAmount, value);
        }

        public PriceViewModel FullOriginAmount
        {
            get => _fullOriginAmount;
            private set => SetProperty(ref _fullOriginAmount, value);
        }

        /// <summary>
        /// Fills every receipt field from an existing booking's details, including extra paid
        /// services and the voucher discount line.
        /// </summary>
        internal void Update(GetBookingDetailsResponse bookingDetails)
        {
            Title = bookingDetails.HuntDescription.HuntName;
            // Shows "Region, Country" when a region name is present and just the country when it
            // is empty.
            Location = bookingDetails.HuntDescription.TerritoryCountryRegionName.IsEmpty()
                ? bookingDetails.HuntDescription.TerritoryCountryName
                : $"{bookingDetails.HuntDescription.TerritoryCountryRegionName}, {bookingDetails.HuntDescription.TerritoryCountryName}";

            // The user-specific price wins over the standard price when present; ApproximatePrice
            // below records which one was used.
            var price = bookingDetails.UserPrice ?? bookingDetails.Price;
            // Humanizer's ToQuantity adds the count and picks the plural, so 1 gives "1 day" and 3
            // gives "3 days".
            DaysTotal = "day".ToQuantity(price.HuntDuration);
            // Each date is written as day number, abbreviated month name and four-digit year,
            // using the current culture's month names.
            DatesDetails = $"{bookingDetails.AccommodationOrder.ArrivalDate:d MMM yyyy} - {bookingDetails.AccommodationOrder.DepartureDate:d MMM yyyy}";

            var accommodationName = bookingDetails.HuntDescription.AccommodationName;
            var huntersCount = bookingDetails.AccommodationOrder.HuntersCount;
            var guestsCount = bookingDetails.AccommodationOrder.GuestsCount;

            // The lodging amount is null when the accommodation price is zero or less, so the view
            // can hide that line; otherwise the discounted and undiscounted figures are both
            // passed.
            LodgingAmount = price.AccommodationPrice > 0 ? new PriceViewModel(price.Currency, price.AccommodationPriceWithDiscount, price.AccommodationPrice) : null;
            LodgingDetails = GetLodgingDetails(accommodationName, huntersCount, guestsCount);
            // The trophy label depends on whether the booking has a package count.
            TrophyTitle = bookingDetails.NumberOfPackages.HasValue
                ? "Trophy:"
                : "Trophy Fee:";
            TrophyAmount = price.TrophyFee > 0 ? new PriceViewModel(price.Currency, price.TrophyFeeWithDiscount, price.TrophyFee) : null;
            // Writes one line per ordered species, joined with newlines; with a count of 2 a line
            // reads "2 x " followed by the species name, and with a count of 0 the name appears
            // alone.
            TrophyDetails = string.Join("\n", bookingDetails.SpeciesOrder.Select(x =>
            {
                var speciesName = x.DisplayName;
                var amount = x.Count;

                return amount != 0 ? $"{amount} x {speciesName}" : speciesName;
            }));
            PackageTour = bookingDetails.NumberOfPackages.HasValue;
            PackageDetails = bookingDetails.NumberOfPackages.HasValue
                ? "package".ToQuantity(bookingDetails.NumberOfPackages.Value)
                : null;
            // The flag is true only when the booking lists any extra paid services, while the
            // services view model below is built either way.
            ExtraPaidServicesIncluded = !bookingDetails.ExtraPaidServices.IsEmpty();
            ExtraPaidServices = new BookingExtraPaidServicesViewModel(bookingDetails.Price.Currency, bookingDetails.ExtraPaidServices);
            // Nothing is charged at booking time, so today's amount is always zero in the price's
            // currency.
            TodayAmount = new PriceViewModel(price.Currency, 0);
            DepositAmount = new PriceViewModel(price.Currency, price.Deposit);
            // A missing deposit date means the deposit is settled on site; otherwise the due date
            // is shown in the same day-month-year format.
            DepositDetails = !price.DepositDate.HasValue ? "Paid onsite" : $"Until {price.DepositDate:d MMM yyyy}";
            FinalAmount = new PriceViewModel(price.Currency, price.FinalPayment);
            FinalDetails = !price.FinalPaymentDate.HasValue ? "Paid onsite" : $"Until {price.FinalPaymentDate:d MMM yyyy}";
            FullAmount = new PriceViewModel(price.Currency, price.TotalPriceWithDiscount, price.TotalPrice);
            // With 2 hunters and no guests this gives "For 2 hunters"; with 1 guest as well it
            // becomes "For 2 hunters, 1 guest".
            FullDetails = "For " + "hunter".ToQuantity(huntersCount);

            if (guestsCount > 0)
            {
                FullDetails += ", " + "guest".ToQuantity(guestsCount);
            }

            // No voucher leaves DiscountDetails null, so the view can hide the discount line.
            DiscountDetails = price.VoucherApplied != null ? GetDiscountDetails(price.VoucherApplied) : null;
            ApproximatePrice = bookingDetails.UserPrice != null;
            // The origin amounts always come from the standard price, even when the user price was
            // used above, so both figures stay available when ApproximatePrice is true.
            DepositOriginAmount = new PriceViewModel(bookingDetails.Price.Currency, bookingDetails.Price.Deposit);
            FinalOriginAmount = new PriceViewModel(bookingDetails.Price.Currency, bookingDetails.Price.FinalPayment);
            FullOriginAmount = new PriceViewModel(bookingDetails.Price.Currency, bookingDetails.Price.TotalPriceWithDiscount);
        }

        /// <summary>
        /// Fills the receipt for a booking being set up, taking dates, headcounts, accommodation
        /// and species from the chosen parameters and names from the hunt details. It does not set
        /// ExtraPaidServices, ExtraPaidServicesIncluded or DiscountDetails, which keep whatever
        /// values they had before.
        /// </summary>
        internal void Update(GetHuntBookDetailsResponse huntBookingDetails, HuntDetails huntDetails, BookingParameters bookingParameters)
        {
            Title = huntBookingDetails.Hunt.Name;
            Location = huntBookingDetails.Hunt.TerritoryCountryRegionName.IsEmpty()
                ? huntBookingDetails.Hunt.TerritoryCountryName
                : $"{huntBookingDetails.Hunt.TerritoryCountryRegionName}, {huntBookingDetails.Hunt.TerritoryCountryName}";

            var price = huntBookingDetails.UserPrice ?? huntBookingDetails.Price;
            DaysTotal = "day".ToQuantity(price.HuntDuration);
            // Arrival and departure dates must both be set, because .Value throws
            // InvalidOperationException on an empty nullable.
            DatesDetails = $"{bookingParameters.ArrivalDate.Value:d MMM yyyy} - {bookingParameters.DepartureDate.Value:d MMM yyyy}";

            // Uses the selected accommodation, falls back to the first listed one, and gives null
            // when the list is null or empty, which GetLodgingDetails turns into an empty name.
            var accommodation = huntDetails.Accommodation?.FirstOrDefault(x => x.Id == bookingParameters.SelectedAccommodationId)
                ?? huntDetails.Accommodation?.FirstOrDefault();
            // Headcounts the user has not chosen fall back to the hunt's minimum numbers of
            // hunters and guests.
            var huntersCount = bookingParameters.HuntersCount ?? huntDetails.NumberOfHuntersMin;
            var guestsCount = bookingParameters.GuestsCount ?? huntDetails.NumberOfGuestsMin;

            LodgingAmount = price.AccommodationPrice > 0 ? new PriceViewModel(price.Currency, price.AccommodationPriceWithDiscount, price.AccommodationPrice) : null;
            LodgingDetails = GetLodgingDetails(accommodation?.Name, huntersCount, guestsCount);
            // Unlike the other overload, the label here follows the hunt's PackageTour flag and
            // not a package count.
            TrophyTitle = huntDetails.PackageTour
                ? "Trophy:"
                : "Trophy Fee:";
            TrophyAmount = price.TrophyFee > 0 ? new PriceViewModel(price.Currency, price.TrophyFeeWithDiscount, price.TrophyFee) : null;
            TrophyDetails = string.Join("\n", bookingParameters.SpeciesOrder.Select(x =>
            {
                // Species names are looked up by TourSpeciesId; if none matches, the name is null,
                // which interpolation and string.Join both render as empty text.
                var speciesName = huntDetails.Species.FirstOrDefault(y => y.Id == x.TourSpeciesId)?.Name;
                var amount = x.Count;

                return amount != 0 ? $"{amount} x {speciesName}" : speciesName;
            }));
            // Package mode here comes from the hunt's price type, while PackageDetails still
            // depends on whether a package count was chosen.
            PackageTour = huntDetails.TourPriceType == HuntPriceType.PackagePrice;
            PackageDetails = bookingParameters.NumberOfPackages.HasValue
                ? "package".ToQuantity(bookingParameters.NumberOfPackages.Value)
                : null;
            TodayAmount = new PriceViewModel(price.Currency, 0);
            DepositAmount = new PriceViewModel(price.Currency, price.Deposit);
            DepositDetails = !price.DepositDate.HasValue ? "Paid onsite" : $"Until {price.DepositDate:d MMM yyyy}";
            FinalAmount = new PriceViewModel(price.Currency, price.FinalPayment);
            FinalDetails = !price.FinalPaymentDate.HasValue ? "Paid onsite" : $"Until {price.FinalPaymentDate:d MMM yyyy}";
            FullAmount = new PriceViewModel(price.Currency, price.TotalPriceWithDiscount, price.TotalPrice);
            FullDetails = "For " + "hunter".ToQuantity(huntersCount);

            if (guestsCount > 0)
            {
                FullDetails += ", " + "guest".ToQuantity(guestsCount);
            }

            ApproximatePrice = huntBookingDetails.UserPrice != null;
            DepositOriginAmount = new PriceViewModel(huntBookingDetails.Price.Currency, huntBookingDetails.Price.Deposit);
            FinalOriginAmount = new PriceViewModel(huntBookingDetails.Price.Currency, huntBookingDetails.Price.FinalPayment);
            FullOriginAmount = new PriceViewModel(huntBookingDetails.Price.Currency, huntBookingDetails.Price.TotalPriceWithDiscount);
        }

        /// <summary>
        /// Replaces the deposit, final and full amounts and the discount line with a newly
        /// calculated price. Dates, payment-date details, today's amount and the origin amounts
        /// stay as the last full Update left them.
        /// </summary>
        internal void Update(HuntPriceDto huntPrice)
        {
            DepositAmount = new PriceViewModel(huntPrice.Currency, huntPrice.Deposit);
            FinalAmount = new PriceViewModel(huntPrice.Currency, huntPrice.FinalPayment);
            FullAmount = new PriceViewModel(huntPrice.Currency, huntPrice.TotalPriceWithDiscount, huntPrice.TotalPrice);
            DiscountDetails = huntPrice.VoucherApplied != null ? GetDiscountDetails(huntPrice.VoucherApplied) : null;
        }

        /// <summary>
        /// Builds the discount line: an absolute voucher shows the currency's display name directly
        /// followed by the amount, and a percentage voucher of 15 gives "15% discount applied". An
        /// absolute discount needs its currency set, since .Value is read without a check.
        /// </summary>
        private string GetDiscountDetails(VoucherDto voucher)
        {
            var result = voucher.AbsoluteDiscount.HasValue
                ? $"{voucher.AbsoluteDiscountCurrency.Value.DisplayName()}{voucher.AbsoluteDiscount}"
                : $"{voucher.PercentageDiscount}%";
            return result + " discount applied";
        }

        /// <summary>
        /// Builds the lodging block as the accommodation name, a newline, then the headcounts; for
        /// example, a name with 2 hunters and 1 guest gives the name, a line break, then "2
        /// hunters, 1 guest".
        /// </summary>
        private string GetLodgingDetails(string accommodationName, int huntersCount, int guestsCount)
        {
            var result = accommodationName ?? string.Empty;

            // The newline is added only when a name exists, so a null or empty name leaves no
            // blank first line.
            if (!result.IsEmpty())
            {
                result += "\n";
            }

            if (huntersCount > 0)
            {
                result += "hunter".ToQuantity(huntersCount);
            }

            // Guests are always appended with a leading comma, so this relies on the hunter count
            // having been written before it.
            if (guestsCount > 0)
            {
                result += ", " + "guest".ToQuantity(guestsCount);
            }

            return result;
        }
    }
}
