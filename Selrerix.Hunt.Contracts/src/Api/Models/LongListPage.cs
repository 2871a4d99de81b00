/*
 * Generic page of results: a Total count, the page's Offset and that page's Items.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Api.Models
{
    public class LongListPage<TItem>
    {
        public int Total { get; set; }

        public int Offset { get; set; }

        public IList<TItem> Items { get; set; }
    }
}
