/*
 * Formats decimal prices with the current culture's group separators, keeping at most two
 * fractional digits.
 */
namespace Selrerix.Mobile.Extensions;

public static class StringExtensions
{
    public static string ToPriceString(this decimal number, bool showFractional = true)
    {
        if (!showFractional || number % 1 == 0)
            return number.ToString("N0");

        // Reads the decimal's scale from bits 16–23 of its flags word, so 12.5m gives 1 and is
        // formatted with N1.
        var decimalPositions = decimal.GetBits(number)[3] >> 16 & 0x000000FF;

        return decimalPositions switch
        {
            0 => number.ToString("N0"),
            1 => number.ToString("N1"),
            _ => number.ToString("N2")
        };
    }
}
