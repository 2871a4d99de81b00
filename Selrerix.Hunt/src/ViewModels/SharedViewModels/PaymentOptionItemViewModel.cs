/*
 * Turns one payment method entry from the available-methods response into a bindable list item.
 * The constructor copies the title, method type and details, and formats the fee into a display
 * string. Items that have a details list can expand and collapse through TogglePaymentDetails,
 * which the owning page calls when the item is selected. The share-invoice command is passed in
 * from outside, so every item built by the same page fires the same command.
 */
using Selrerix.Hunt.Commands.Finance;
using MvvmCross.Commands;
using System.Collections.Generic;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PaymentOptionItemViewModel : ItemViewModel
    {
        private string _paymentOptionName;
        private string _paymentFee;
        private Finance.PaymentMethod _paymentMethodType;
        private IList<GetAvailablePaymentMethodsResponse.PaymentMethodDetailsDto> _paymentDetails;
        private bool _paymnetDetailsVisible;

        public PaymentOptionItemViewModel(
            GetAvailablePaymentMethodsResponse.PaymentMethodDto paymentMethod,
            IMvxAsyncCommand shareInvoiceCommand)
        {
            PaymentOptionName = paymentMethod.Title;
            PaymentFee = GetPaymentFee(paymentMethod.Fee);
            PaymentMethodType = paymentMethod.PaymentMethod;
            PaymentDetails = paymentMethod.Details;
            ShareInvoiceCommand = shareInvoiceCommand;
            // Keeps the raw DTO so the page can later pass its PaymentMethod value when it starts
            // a transaction for this item.
            PaymentMethod = paymentMethod;
        }

        public string PaymentOptionName
        {
            get => _paymentOptionName;
            private set => SetProperty(ref _paymentOptionName, value);
        }

        public string PaymentFee
        {
            get => _paymentFee;
            private set => SetProperty(ref _paymentFee, value);
        }

        public Finance.PaymentMethod PaymentMethodType
        {
            get => _paymentMethodType;
            private set => SetProperty(ref _paymentMethodType, value);
        }

        public IList<GetAvailablePaymentMethodsResponse.PaymentMethodDetailsDto> PaymentDetails
        {
            get => _paymentDetails;
            private set => SetProperty(ref _paymentDetails, value);
        }

        public bool PaymnetDetailsVisible
        {
            get => _paymnetDetailsVisible;
            private set => SetProperty(ref _paymnetDetailsVisible, value);
        }

        public IMvxAsyncCommand ShareInvoiceCommand { get; private set; }
        internal GetAvailablePaymentMethodsResponse.PaymentMethodDto PaymentMethod { get; private set; }

        /// <summary>
        /// With no details the flag is forced to false instead of being flipped, so such an item
        /// never shows as expanded. Otherwise each call inverts the current state.
        /// </summary>
        internal void TogglePaymentDetails()
        {
            if (_paymentDetails == null)
                PaymnetDetailsVisible = false;
            else
                PaymnetDetailsVisible = !_paymnetDetailsVisible;
        }

        /// <summary>
        /// Returns null only when there is no fee object; a fee with every part unset yields an
        /// empty string. A percentage takes precedence over a fixed amount. For example, PercentFee
        /// 2.5 with MinAmount 1 gives "2.5% fee. $1 min.", while FixedFee 0.3 alone gives "$0.30
        /// fee."
        /// </summary>
        private string GetPaymentFee(GetAvailablePaymentMethodsResponse.FeeDto paymentMethodFee)
        {
            if (paymentMethodFee == null)
                return null;

            var paymentFeeStr = string.Empty;

            if (paymentMethodFee.PercentFee.HasValue)
                paymentFeeStr += $"{paymentMethodFee.PercentFee:N1}% fee.";
            else if (paymentMethodFee.FixedFee.HasValue)
                paymentFeeStr += $"${paymentMethodFee.FixedFee:N2} fee.";

            if (paymentMethodFee.MinAmount.HasValue)
                paymentFeeStr += $" ${paymentMethodFee.MinAmount} min.";

            if (paymentMethodFee.MaxAmount.HasValue)
                paymentFeeStr += $" ${paymentMethodFee.MaxAmount} max.";

            return paymentFeeStr;
        }
    }
}
