/*
 * Two search item kinds: destination and animal.
 */
namespace Selrerix.Hunt.Models
{
    public enum SearchItemType
    {
        Destination,
        Animal
    }
}
