/*
 * Wraps a search suggestion title in a highlight that covers its leading characters, as many as
 * the filter text has but no more than the title has, and keeps the item type.
 */
using Selrerix.Domain;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using System;

namespace Selrerix.Hunt.ViewModels.HomeViewModels
{
    public class SearchItemViewModel : ItemViewModel
    {
        private HighlightTextViewModel _title;

        public SearchItemViewModel(string title, string filter, Models.SearchItemType type)
        {
            // Example: the title "Moose" with the filter "Mo" gives Range(0, 2); a filter longer
            // than the title is capped at the title's length, and a null title or filter throws.
            Title = new HighlightTextViewModel(title, new Range<int>(0, Math.Min(title.Length, filter.Length)));

            ItemType = type;
        }

        public HighlightTextViewModel Title
        {
            get => _title;
            private set => _title = value;
        }

        public Models.SearchItemType ItemType { get; private set; }
    }
}
