/*
 * Picks the settings row layout from the type of each item view model: category, navigation,
 * selection, switch or hint. The layout resource id doubles as the view type, so GetItemLayoutId
 * returns it unchanged.
 */
using System;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    public class FieldItemTemplateSelector : IMvxTemplateSelector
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
            // These are plain is-checks taken in order, so if one of these types derived from
            // another, the first check that matches would decide the layout.
            if (forItemObject is Selrerix.Hunt.ViewModels.SettingsViewModels.SettingsItemCategoryViewModel)
            {
                return Resource.Layout.item_checkbox_settings_category_field;
            }

            if (forItemObject is Selrerix.Hunt.ViewModels.SettingsViewModels.SettingsItemNavigationViewModel)
            {
                return Resource.Layout.item_checkbox_settings_navigation_field;
            }

            if (forItemObject is Selrerix.Hunt.ViewModels.SettingsViewModels.SettingsItemSelectionViewModel)
            {
                return Resource.Layout.item_checkbox_settings_selection_field;
            }

            if (forItemObject is Selrerix.Hunt.ViewModels.SettingsViewModels.SettingsItemSwitchViewModel)
            {
                return Resource.Layout.item_checkbox_settings_switch_field;
            }

            if (forItemObject is Selrerix.Hunt.ViewModels.SettingsViewModels.SettingsItemHintViewModel)
            {
                return Resource.Layout.item_checkbox_settings_hint_field;
            }

            // Unknown item types throw with the type name in the message. A null item passes every
            // check, so GetType throws a NullReferenceException here instead.
            throw new InvalidOperationException($"Unsupported settings filed type: {forItemObject.GetType()}");
        }

        #endregion
    }
}
