/*
 * Base list entry with an inherited Id, optional title, and order.
 */
namespace Selrerix.Domain;

public abstract class ListItem : IdentifiableValueObject<ListItem>
{
    public string? Title { get; set; }

    public int Order { get; set; }
}
