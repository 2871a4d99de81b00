/*
 * Shows which payment methods an outfitter accepts for the deposit and for the final payment, plus
 * free-text bank details, all taken from the navigation request in Prepare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class OutfitterPaymentMethodsViewModel : PageViewModel<OutfitterPaymentMethodsViewRequest>
    {
        public OutfitterPaymentMethodsViewModel()
        {
        }

        #region Payment options

        private IList<string> _depositPaymentMethods;
        private IList<string> _finalPaymentMethods;
        private string _bankDetailsRequisites;


        public IList<string> DepositPaymentMethods
        {
            get => _depositPaymentMethods;
            private set => SetProperty(ref _depositPaymentMethods, value);
        }

        public IList<string> FinalPaymentMethods
        {
            get => _finalPaymentMethods;
            private set => SetProperty(ref _finalPaymentMethods, value);
        }

        public string BankDetailsRequisites
        {
            get => _bankDetailsRequisites;
            private set => SetProperty(ref _bankDetailsRequisites, value);
        }

        #endregion

        public override void Prepare(OutfitterPaymentMethodsViewRequest parameter)
        {
            base.Prepare(parameter);

            // Each enum value whose bits are all set in the request's flags mask is kept and
            // turned into readable text by Humanizer, in the order GetValues returns them. A null
            // mask leaves the list null. Because HasFlag(0) is always true, any zero-valued member
            // would be listed for every mask.
            if (parameter.DepositPaymentMethods != null)
                _depositPaymentMethods = Enum<PaymentMethods>.GetValues(false)
                    .Where(x => parameter.DepositPaymentMethods.Value.HasFlag(x)).Select(x => x.Humanize()).ToList();
            if (parameter.FinalPaymentMethods != null)
                _finalPaymentMethods = Enum<PaymentMethods>.GetValues(false)
                    .Where(x => parameter.FinalPaymentMethods.Value.HasFlag(x)).Select(x => x.Humanize()).ToList();
            // The backing fields are assigned directly, so no property-change notification is
            // raised here.
            _bankDetailsRequisites = parameter.BankDetailsRequisites;
        }
    }
}
