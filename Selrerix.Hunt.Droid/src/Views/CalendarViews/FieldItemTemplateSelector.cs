/*
 * Chooses a row layout for each edit-event field by the item's view model type and uses that
 * layout resource id as the recycler view type, so GetItemLayoutId returns it unchanged.
 */
using Android.Views;
using MvvmCross.Converters;
using Selrerix.Hunt.ViewModels;
using Selrerix.Hunt.ViewModels.CalendarViewModels;

namespace Selrerix.Hunt.Droid.Views.CalendarViews
{
    public class FieldItemTemplateSelector :
        MvvmCross.DroidX.RecyclerView.ItemTemplates.IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }

        public int GetItemViewType(object forItemObject)
        {
            // The checks run in order, so an item matching more than one type gets the first
            // layout; any other item falls back to the text field layout.
            if (forItemObject is EditEventDateItemViewModel)
            {
                return Resource.Layout.Item_FieldDate;
            }
            else if (forItemObject is EditEventSelectorSwitchItemViewModel)
            {
                return Resource.Layout.Item_FieldSelectorSwitch;
            }
            else if (forItemObject is EditEventSelectorItemViewModel)
            {
                return Resource.Layout.Item_FieldSelector;
            }

            return Resource.Layout.Item_FieldText;
        }
    }
}
