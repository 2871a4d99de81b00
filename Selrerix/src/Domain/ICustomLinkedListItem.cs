/*
 * Gives a linked list item an editable custom title and comment.
 */
namespace Selrerix.Domain;

public interface ICustomLinkedListItem
{
    string CustomTitle { get; set; }
    string Comment { get; set; }
}
