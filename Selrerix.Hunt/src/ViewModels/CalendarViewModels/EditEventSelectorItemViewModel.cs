/*
 * Models a calendar-event edit field whose value is picked from a list rather than typed. The
 * non-generic class stores the choice as object, derives a display string from it through an
 * optional title function, and copies it into the inherited Content. Its command hands the field
 * itself to an external picker callback, which can then assign SelectedItem. The generic subclass
 * wraps the same storage with TItem-typed accessors, converting arrays and casting values at each
 * boundary.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
    public class EditEventSelectorItemViewModel : EditEventItemViewModel
    {
        private object? _selectedItem;
        private string? _selectedItemText;
        private string? _selectionHint;

        public EditEventSelectorItemViewModel(CalendarEventEditFieldType type, string? title, string? hint,
                                              Func<EditEventSelectorItemViewModel, Task> selectItem,
                                              string? selectHint,
                                              object?[]? selectionItems,
                                              Func<object?, string?>? itemTitleFunc) :
            base(type, title, hint)
        {
            SelectionItems = selectionItems;
            ItemTitleFunc = itemTitleFunc;
            SelectionHint = selectHint;

            // The callback receives this instance, so one shared picker routine can serve many
            // fields and write its result back into the right one.
            SelectItemCommand = new MvxAsyncCommand(() => selectItem.Invoke(this));
        }

        public object? SelectedItem
        {
            get => _selectedItem;
            set
            {
                // SelectedItemText and Content are refreshed even when SetProperty finds the value
                // unchanged; with no title function the text becomes null.
                SetProperty(ref _selectedItem, value);

                SelectedItemText = ItemTitleFunc?.Invoke(value);
                Content = value;
            }
        }

        public string? SelectedItemText
        {
            get => _selectedItemText;
            private set => SetProperty(ref _selectedItemText, value);
        }

        public string? SelectionHint
        {
            get => _selectionHint;
            private set => SetProperty(ref _selectionHint, value);
        }

        public IMvxAsyncCommand SelectItemCommand { get; }

        internal Func<object?, string?>? ItemTitleFunc { get; }
        internal object?[]? SelectionItems { get; set; }
    }

    public class EditEventSelectorItemViewModel<TItem> : EditEventSelectorItemViewModel
    {
        public EditEventSelectorItemViewModel(CalendarEventEditFieldType type, string? title, string? hint,
                                              Func<EditEventSelectorItemViewModel<TItem>, Task> selectItem,
                                              string? selectHint,
                                              TItem?[]? selectionItems,
                                              Func<TItem?, string?>? itemTitleFunc) :
            base(type, title, hint,
                 (field) => selectItem?.Invoke((EditEventSelectorItemViewModel<TItem>)field),
                 selectHint,
                 selectionItems?.OfType<object?>().ToArray(),
                 (item) => itemTitleFunc?.Invoke((TItem?)item))
        {
        }

        /// <summary>
        /// base.ItemTitleFunc is never null here because the constructor always passes a lambda;
        /// that lambda returns null when no typed title function was given.
        /// </summary>
        internal new Func<TItem?, string?> ItemTitleFunc => (item) => base.ItemTitleFunc((object?)item);
        internal new TItem?[]? SelectionItems
        {
            // The stored array is copied to a list and then filtered, so elements that are null or
            // not a TItem are left out instead of raising an exception.
            get => base.SelectionItems?.ToList().OfType<TItem?>().ToArray();
            set => base.SelectionItems = value?.OfType<object?>().ToArray();
        }

        public new TItem? SelectedItem
        {
            get => base.SelectedItem != null ? (TItem?)base.SelectedItem : default;
            set => base.SelectedItem = value;
        }
    }
}
