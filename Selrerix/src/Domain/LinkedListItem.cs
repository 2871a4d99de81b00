/*
 * Points either to a stored list item or to a custom title. GetTitle chooses between them by
 * whether ItemId has a value.
 */
namespace Selrerix.Domain;

public class LinkedListItem<TListItem> : IdentifiableValueObject<LinkedListItem<TListItem>>, ICustomLinkedListItem
    where TListItem : ListItem
{
    public int? ItemId { get; set; }

    public TListItem? Item { get; set; }

    public string? CustomTitle { get; set; }

    public string? Comment { get; set; }

    public string GetTitle() => ItemId.HasValue ? Item!.Title! : CustomTitle!;
}
