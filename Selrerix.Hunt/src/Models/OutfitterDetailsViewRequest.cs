/*
 * Navigation parameter identifying which outfitter's details page to open.
 */
namespace Selrerix.Hunt.Models;

public class OutfitterDetailsViewRequest
{
    public int OutfitterId { get; set; }
}
