/*
 * Backs an auto-complete input over items of type T, with single or multiple selection. Setting
 * Filter refilters AutoCompleteItems into FilteredItems by a case-insensitive substring match on
 * each item's ToString. Losing focus selects the item whose text equals the filter. In
 * single-select mode SelectedItem holds the choice; in multi-select mode assigning SelectedItem
 * adds the item to SelectedItems instead.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Selrerix.ExternalTypeExtensions;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
	public class AutoCompleteViewModel<T> : MvxViewModel
    {
        /// <summary>
        /// Set when the source holds more than 30 items. Such lists show nothing until the filter
        /// has a non-space character.
        /// </summary>
        private bool _longList;
        /// <summary>
        /// When true, items already in SelectedItems are left out of non-empty filter results.
        /// </summary>
        private readonly bool _excludeSelected;

        private string _text;
        private string _filter;
        private bool _focused;

        private MvxObservableCollection<T> _autoCompleteItems;
        private MvxObservableCollection<T> _filteredItems;
        private MvxObservableCollection<T> _selectedItems;
        private T _selectedItem;
        
        public AutoCompleteViewModel(bool multiSelect, bool excludeSelected = false)
        {
			MultiSelect = multiSelect;
            _excludeSelected = excludeSelected;

            SelectItemCommand = new MvxCommand<T>(SelectItem);
            DeselectItemCommand = new MvxCommand<T>(DeselectItem);
        }

        public bool MultiSelect { get; }

        public string Text 
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public string Filter
        {
            get => _filter;
            set
            {
                if (!SetProperty(ref _filter, value)) return;

                // In single-select mode, clearing the filter text also clears the selection.
                if (!MultiSelect && string.IsNullOrEmpty(_filter))
                    SelectedItem = default;
                
                FilterSource(_filter);
            }
        }
        
        public bool Focused
        {
            get => _focused;
            set
            {
                if (!SetProperty(ref _focused, value)) return;

                // Also if field is not focused
                if (!_focused)
                    EnsureAutoCompleteItemSelected();
            }
        }

        public MvxObservableCollection<T> AutoCompleteItems 
        {
            get => _autoCompleteItems; 
            set
            {
				SetProperty(ref _autoCompleteItems, value);
                
                // A null source compares as false, so only a source of 31 or more items counts as
                // long.
                _longList = value?.Count > 30;
            }
        }

		public MvxObservableCollection<T> FilteredItems
		{
			get => _filteredItems;
            private set => SetProperty(ref _filteredItems, value);
		}

        public MvxObservableCollection<T> SelectedItems
        {
            get => _selectedItems;
            set => SetProperty(ref _selectedItems, value);
        }

        public T SelectedItem
        {
            get => _selectedItem;
            set
            {
                // On the multi-select path the item goes into SelectedItems and the input text is
                // cleared. _selectedItem is not set here.
                if (MultiSelect)
                {
                    SelectItem(value);
                    Text = null;
                }
                else
                {
                    // Text is overwritten only for a non-null item, so clearing the selection
                    // leaves the typed text in place.
                    if (value != null)
                        Text = value.ToString();

                    SetProperty(ref _selectedItem, value);
                }

            }
        }
                
        public IMvxCommand<T> SelectItemCommand { get; }
        private void SelectItem(T item)
        {
            // Single select
            if (!MultiSelect)
            {
                SelectedItem = item;
                return;
			}

            // Multiple select
            if (item == null || _selectedItems?.Contains(item) == true) return;

            // Lazy creation of SelectedItems
            SelectedItems ??= [];

			SelectedItems.Add(item);
            RaisePropertyChanged(nameof(SelectedItems));
        }

        public IMvxCommand<T> DeselectItemCommand { get; }
        /// <summary>
        /// Acts only on items in the current AutoCompleteItems. In single-select mode, any such
        /// item clears the selection, whichever item is selected.
        /// </summary>
        private void DeselectItem(T item)
        {
            // Only existing items are allowed
            if (_autoCompleteItems?.Contains(item) != true) return;
            
            // Single select
            if (!MultiSelect)
            {
                SelectedItem = default;
				return;
            }
			
            // Multiple select
            if (SelectedItems?.Contains(item) != true) return;

            SelectedItems.Remove(item);
            RaisePropertyChanged(nameof(SelectedItems));
        }

		internal void EnsureAutoCompleteItemSelected()
        {
            var item = default(T);

			// Matches the whole filter against each item's text, ignoring case. For example,
			// filter "elk" selects an item titled "Elk" but not "Elk Ridge". When nothing matches,
			// the selection stays as it is.
			if (!_autoCompleteItems.IsEmpty() && !string.IsNullOrEmpty(_filter))
                item = AutoCompleteItems.FirstOrDefault(x => x.ToString().Equals(_filter, StringComparison.InvariantCultureIgnoreCase));

			// The equality check skips re-assigning the current selection. In multi-select mode
			// the assignment adds the item to SelectedItems.
			if (item != null && !item.Equals(SelectedItem))
                SelectedItem = item;
        }

		internal virtual void UpdateAutoCompleteItems(IEnumerable<T> newItems)
        {
			AutoCompleteItems = newItems != null ? new MvxObservableCollection<T>(newItems) : null;
			// The filtered view keeps only items still present in the new source; with a null
			// newItems the filtered view is cleared too.
			if (FilteredItems != null)
				FilteredItems = newItems != null ? new MvxObservableCollection<T>(newItems.Intersect(FilteredItems)) : null;
        }

		internal virtual IEnumerable<T> FilterSource(string filter)
        {
			filter = (filter ?? "").Trim();

			// The order of checks matters: a long list with an empty filter gets an empty result
			// before the empty-filter case can expose the whole source. Matches are sorted by how
			// many characters each title has beyond the filter. With filter "de", "Deer" (2 extra)
			// comes before "Red deer" (6 extra).
			if (_autoCompleteItems == null)
                FilteredItems = null;
			else if (_longList && filter.Length < 1)
                FilteredItems = [];
            else if (filter.Length == 0)
				FilteredItems = _autoCompleteItems;
			else
				FilteredItems = new MvxObservableCollection<T>(_autoCompleteItems.Select(obj => new { Item = obj, Title = obj.ToString() })
                                                                                 .Where(obj => (!_excludeSelected || _selectedItems?.Contains(obj.Item) != true) && obj.Title.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                                                                 .OrderBy(obj => obj.Title.Length - filter.Length)
                                                                                 .Select(obj => obj.Item)
                                                                                );
            return FilteredItems;
		}

        /// <summary>
        /// FilteredItems is nulled last because setting Filter may repopulate it from the source.
        /// AutoCompleteItems is kept.
        /// </summary>
        internal void Reset()
		{
			Text = null;
			Filter = null;
			SelectedItem = default;
            SelectedItems = null;
            FilteredItems = null;
		}
	}
}
