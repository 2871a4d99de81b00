/*
 * One filter group to display: title, group type, its items, their names, and the indexes to
 * preselect.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Models
{
	public class SearchFilterGroupRequest
	{
		public string Title { get; set; }

		public SearchFilterGroupType GroupType { get; set; }

		public IList<object> GroupItems { get; set; }

		public IList<string> GroupItemNames { get; set; }

		public IList<int> PreselectedIndexes { get; set; }
	}
}
