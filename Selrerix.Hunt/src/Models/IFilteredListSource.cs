/*
 * Supplies a titled list with seed items, selected items and text filtering, optionally
 * multi-select.
 */
using System.Collections;

namespace Selrerix.Hunt.Models
{
    public interface IFilteredListSource
    {
        string Title { get; }
        bool MultiSelect { get; }

        IEnumerable Seed { get; }
        IEnumerable SelectedItems { get; }

        IEnumerable Filter(string filter);
    }
}
