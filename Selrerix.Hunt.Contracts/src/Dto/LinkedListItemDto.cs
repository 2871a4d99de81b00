/*
 * Refers to a list entry by an optional id and an optional full item, with an optional custom
 * title and comment; nothing here keeps ItemId and Item in step.
 */
namespace Selrerix.Hunt.Dto
{
    public class LinkedListItemDto
    {
        public int? ItemId { get; set; }
        public ListItemDto Item { get; set; }
        public string CustomTitle { get; set; }
        public string Comment { get; set; }
    }
}
