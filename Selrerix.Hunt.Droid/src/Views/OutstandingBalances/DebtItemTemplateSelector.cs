/*
 * Picks the row layout for each item in the debts list. The layout resource id itself serves as
 * the view type, so GetItemLayoutId just hands it back.
 */
using System;
using Selrerix.Hunt.ViewModels.OutstandingBalances;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Selrerix.Hunt.Droid.Views.OutstandingBalances
{
    public class DebtItemTemplateSelector : IMvxTemplateSelector
    {
        #region Properties

        public int ItemTemplateId { get; set; }

        #endregion

        #region Methods

        public int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }

        public int GetItemViewType(object forItemObject)
        {
            // Order matters: the guarded TotalDebtItemViewModel case must come before the
            // unguarded one. A total with IsCritical true gets item_critical_debt_header; if the
            // cases were swapped it would get the plain header.
            switch (forItemObject)
            {
                case TotalDebtItemViewModel totalDebtItem when totalDebtItem.IsCritical:
                    return Resource.Layout.item_critical_debt_header;

                case TotalDebtItemViewModel _:
                    return Resource.Layout.item_debt_header;
                
                case DebtItemViewModel _:
                    return Resource.Layout.item_debt;
                
                case CombineItemViewModel _:
                    return Resource.Layout.item_combine_debt;
                
                default:
                    // Any other item type throws instead of falling back to a layout. A null item
                    // matches no type pattern, so it throws here too.
                    throw new NotSupportedException();
            }
        }

        #endregion
    }
}
