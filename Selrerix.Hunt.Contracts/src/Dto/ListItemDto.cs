/*
 * Minimal id and title pair for one list entry.
 */
namespace Selrerix.Hunt.Dto
{
    public class ListItemDto
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
