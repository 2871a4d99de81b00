/*
 * Autocomplete data categories with explicit values 1 to 4; zero is unnamed.
 */
namespace Selrerix.Hunt.Models
{
    public enum AutocompleteDataType
    {
        Destination = 1,
        Species = 2,
        Outfitters = 3,
        GameClassifications = 4
    }
}
