/*
 * Fixed in-memory source for a filterable picker that matches items by their ToString text. Lists
 * of more than 30 items show nothing until a filter is typed; shorter lists show everything for a
 * blank filter.
 */
using System.Collections;
using MvvmCross.Binding.Extensions;

namespace Selrerix.Hunt.Models
{
	public class StaticFilteredListSource : IFilteredListSource
	{
		private static readonly object[] _emptyResult = new object[0];
		private readonly IEnumerable _allItems;
		private readonly bool _longList;

		public string Title { get; private set; }

		public bool MultiSelect { get; private set; }

		public IEnumerable Seed => Filter("");

		public IEnumerable SelectedItems { get; private set; }

		public StaticFilteredListSource(string title, bool multiSelect, IEnumerable allItems, IEnumerable selectedItems)
		{
			_allItems = allItems;
			// Count enumerates the whole sequence once here; 31 items make a long list, 30 do not.
			_longList = _allItems.Count() > 30;
			Title = title;
			MultiSelect = multiSelect;
			SelectedItems = selectedItems;
		}

		public IEnumerable Filter(string filter)
		{
			// Null becomes empty and whitespace is trimmed, so "  " counts as blank.
			filter = (filter ?? "").Trim();

			if (_longList && filter.Length < 1)
			{
				return _emptyResult;
			}

			if (filter.Length == 0)
			{
				return _allItems;
			}

			// Case-insensitive substring match, closest-length titles first: for "elk", "Elk" (0
			// extra) precedes "Elk hunt" (5). OrderBy is stable, so ties keep source order; the
			// query is lazy and reruns on each enumeration.
			var items = _allItems.Cast<object>()
				.Select(obj => new { Item = obj, Title = obj.ToString() })
				.Where(obj => obj.Title.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
				.OrderBy(obj => obj.Title.Length - filter.Length)
				.Select(obj => obj.Item);

			return items;
		}
	}
}
