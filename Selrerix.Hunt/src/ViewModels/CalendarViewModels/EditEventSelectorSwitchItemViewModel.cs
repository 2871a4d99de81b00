/*
 * Extends the list-picker edit field with a switch that shows once an item is chosen. Selecting a
 * value through this type's SelectedItem sets SwitchVisible to whether the value is non-null, and
 * setting SwitchEnabled swaps SwitchDescription between the two description strings given at
 * construction. The generic subclass adds TItem-typed views over the object-based storage and
 * routes its writes back through these setters, so visibility still follows the selection.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
    public class EditEventSelectorSwitchItemViewModel : EditEventSelectorItemViewModel
    {
        private string? _switchDescriptionDisabled;
        private string? _switchDescriptionEnabled;
        private bool _switchVisible;
        private string? _switchTitle;
        private string? _switchDescription;
        private bool _switchEnabled;

        public EditEventSelectorSwitchItemViewModel(CalendarEventEditFieldType type, string? title, string? hint,
                                                    Func<EditEventSelectorSwitchItemViewModel, Task> selectItem,
                                                    string? selectHint,
                                                    object?[]? selectionItems,
                                                    Func<object?, string?>? itemTitleFunc,
                                                    string? switchTitle,
                                                    string? switchDescriptionDisabled,
                                                    string? switchDescriptionEnabled) :
            base(type, title, hint, (field) => selectItem?.Invoke((EditEventSelectorSwitchItemViewModel)field), selectHint, selectionItems, itemTitleFunc)
        {
            SwitchTitle = switchTitle;
            // The descriptions go straight into the fields rather than through a setter, so the
            // single UpdateSwitchDescription call below chooses the text; _switchEnabled is still
            // false at that point, so SwitchDescription starts as the disabled text.
            _switchDescriptionDisabled = switchDescriptionDisabled;
            _switchDescriptionEnabled = switchDescriptionEnabled;

            UpdateSwitchDescription();
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides: code holding this object as
        /// EditEventSelectorItemViewModel sets the base property and leaves SwitchVisible
        /// unchanged.
        /// </summary>
        public new object? SelectedItem 
        { 
            get => base.SelectedItem;
            set
            {
                base.SelectedItem = value;
                SwitchVisible = value != null;
            }
        }

        public bool SwitchVisible
        {
            get => _switchVisible;
            set => SetProperty(ref _switchVisible, value);
        }

        public string? SwitchTitle
        {
            get => _switchTitle;
            private set => SetProperty(ref _switchTitle, value);
        }

        public string? SwitchDescription
        {
            get => _switchDescription;
            private set => SetProperty(ref _switchDescription, value);
        }

        public bool SwitchEnabled
        {
            get => _switchEnabled;
            set
            {
                SetProperty(ref _switchEnabled, value);

                // Runs on every assignment, so SwitchDescription always matches the switch;
                // setting true shows the enabled text, false the disabled one.
                UpdateSwitchDescription();
            }
        }

        private void UpdateSwitchDescription()
        {
            SwitchDescription = _switchEnabled ? _switchDescriptionEnabled : _switchDescriptionDisabled;
        }
    }

    public class EditEventSelectorSwitchItemViewModel<TItem> : EditEventSelectorSwitchItemViewModel
    {
        public EditEventSelectorSwitchItemViewModel(CalendarEventEditFieldType type, string? title, string? hint, 
                                                    Func<EditEventSelectorSwitchItemViewModel<TItem>, Task> selectItem,
                                                    string? selectHint,
                                                    TItem?[]? selectionItems,
                                                    Func<TItem?, string?>? itemTitleFunc,
                                                    string? switchTitle,
                                                    string? switchDescriptionDisabled,
                                                    string? switchDescriptionEnabled) :
            base(type, title, hint,
                 (field) => selectItem?.Invoke((EditEventSelectorSwitchItemViewModel<TItem>)field),
                 selectHint,
                 selectionItems?.OfType<object?>().ToArray(),
                 (item) => itemTitleFunc?.Invoke((TItem?)item), 
                 switchTitle,
                 switchDescriptionDisabled,
                 switchDescriptionEnabled)
        {
        }

        internal new Func<TItem?, string?> ItemTitleFunc => (item) => base.ItemTitleFunc((object?)item);
        internal new TItem?[]? SelectionItems 
        { 
            get => base.SelectionItems?.ToList().OfType<TItem?>().ToArray(); 
            set => base.SelectionItems = value?.OfType<object?>().ToArray(); 
        }

        public new TItem? SelectedItem
        {
            get => base.SelectedItem != null ? (TItem?)base.SelectedItem : default;
            // base here is the switch class, so this assignment also updates SwitchVisible.
            set => base.SelectedItem = value;
        }
    }
}
