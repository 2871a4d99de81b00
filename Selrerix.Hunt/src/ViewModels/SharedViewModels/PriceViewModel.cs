/*
 * Holds a price for display: a currency symbol, the current "from" price, an optional pre-discount
 * price and whether fractional digits should be shown. The overloads differ only in how the symbol
 * is obtained. A Currency uses its DisplayName and a SelrerixCurrency uses its Sign, and all
 * overloads chain into the first constructor.
 */
using Selrerix.EnumHelpers;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PriceViewModel : MvxViewModel
    {
        public PriceViewModel(string currencySymbol, decimal priceFrom, bool showFractional = false)
        {
            CurrencySymbol = currencySymbol;
            PriceFrom = priceFrom;
            ShowFractional = showFractional;
        }

        public PriceViewModel(string currencySymbol, decimal priceFrom, decimal priceFromWithoutDiscount, bool showFractional = false)
            : this(currencySymbol, priceFrom, showFractional)
        {
            PriceFromWithoutDiscount = priceFromWithoutDiscount;
        }

        public PriceViewModel(Currency currency, decimal priceFrom, bool showFractional = false)
            : this(currency.DisplayName(), priceFrom, showFractional)
        {
        }

        public PriceViewModel(Currency currency, decimal priceFrom, decimal priceFromWithoutDiscount, bool showFractional = false)
            : this(currency.DisplayName(), priceFrom, priceFromWithoutDiscount, showFractional)
        {
        }

        public PriceViewModel(SelrerixCurrency currency, decimal priceFrom, bool showFractional = false)
            : this(currency.Sign, priceFrom, showFractional)
        {
        }

        public string CurrencySymbol { get; private set; }

        public decimal PriceFrom { get; private set; }

        public decimal PriceFromWithoutDiscount { get; private set; }

        public bool ShowFractional { get; private set; }

        /// <summary>
        /// True only when a pre-discount price was given and differs from the current one. For
        /// example, 80 against 100 shows the old price, while omitting the pre-discount price
        /// leaves it at 0 and hides it.
        /// </summary>
        public bool ShowOldPrice => PriceFrom != PriceFromWithoutDiscount && PriceFromWithoutDiscount > 0;
    }
}
