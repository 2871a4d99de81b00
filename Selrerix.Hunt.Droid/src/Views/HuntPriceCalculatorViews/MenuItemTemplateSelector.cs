/*
 * Picks an item layout for each price-list row from its PricePartViewModel Type, and, for
 * accommodation rows and trophy category headers, from one extra flag. The layout resource id
 * itself serves as the view type, so GetItemLayoutId just hands it back.
 */
using System;
using Android.Views;
using Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Selrerix.Hunt.Droid.Views.HuntPriceCalculatorViews
{
    public class MenuItemTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object item)
        {
            // The item is expected to be a PricePartViewModel; header rows must also be
            // PriceSpeciesCategoryViewModel for the cast below to succeed.
            var menuItem = item as PricePartViewModel;
            switch (menuItem.Type)
            {
                case PricePartType.HuntingPeriod: return Resource.Layout.HuntPriceDatesTitleItem;
                case PricePartType.PackagesCount: return Resource.Layout.HuntPricePackageHuntingAreaItem;
                case PricePartType.GuestsCount: return Resource.Layout.HuntPriceNoHuntingOptionItem;
                case PricePartType.Accommodation:
                    return menuItem.Calculator.HasMultipleAccommodation
                        ? Resource.Layout.HuntPriceMultipleAccommodationItem
                        : Resource.Layout.HuntPriceSingleAccommodationItem;
                case PricePartType.TrophyCategoryHeader:
                    return (menuItem as PriceSpeciesCategoryViewModel).IsPrimary
                        ? Resource.Layout.HuntPricePrimarySpeciesCategoryItem
                        : Resource.Layout.HuntPriceSecondarySpeciesCategoryItem;
                case PricePartType.FixedTrophy or PricePartType.FlexTrophy: return Resource.Layout.HuntPriceOptionsItem;
            }

            // Any type without a case ends here with an exception rather than falling back to a
            // default layout.
            throw new InvalidOperationException($"Unsupported MenuItem type: {menuItem.Type}");
        }

        public int GetItemLayoutId(int viewType)
        {
            return viewType;
        }
    }
}
