/*
 * Three video tag kinds: destination, animal and outfitter.
 */
namespace Selrerix.Hunt.Models;

public enum VideoTagType
{
    Destination,
    Animal,
    Outfitter
}
