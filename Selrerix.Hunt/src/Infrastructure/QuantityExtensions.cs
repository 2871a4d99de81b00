using Humanizer;

namespace Selrerix.Hunt;

public static class QuantityExtensions
{
    /// <summary>
    /// The count with the word in the matching number, e.g. 3.ToQuantity("day") gives "3 days".
    /// </summary>
    public static string ToQuantity(this int quantity, string word) => word.ToQuantity(quantity);
}
