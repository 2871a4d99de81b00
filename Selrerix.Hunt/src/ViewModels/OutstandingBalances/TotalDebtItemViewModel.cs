/*
 * A summary row that holds a title, a description, a critical flag and one display string of debt
 * amounts across currencies. Every value is set once in the constructor and exposed through
 * bindable properties with private setters.
 */
using System.Collections.Generic;
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Mobile.Extensions;

namespace Selrerix.Hunt.ViewModels.OutstandingBalances
{
    public class TotalDebtItemViewModel : ItemViewModel
    {
        private string _title;
        private string _description;
        private string _debt;
        private bool _isCritical;

        public TotalDebtItemViewModel(string title, string description, bool isCritical, IDictionary<string, decimal> debt)
        {
            Title = title;
            Description = description;
            IsCritical = isCritical;
            // Each key is parsed as an ISO 4217 code and its display name is prefixed to the
            // formatted amount, with entries joined by ", ". An unrecognised code leaves an empty
            // prefix, and an empty dictionary gives null.
            Debt = !debt.IsEmpty() ? string.Join(", ", debt.Select(x => $"{(x.Key.ParseCurrencyIso4217Alpha3Code())?.DisplayName()}{x.Value.ToPriceString(true)}")) : null;
        }
        
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }
        
        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }
        
        public string Debt
        {
            get => _debt;
            private set => SetProperty(ref _debt, value);    
        }
        
        public bool IsCritical
        {
            get => _isCritical;
            private set => SetProperty(ref _isCritical, value);
        }
    }
}
