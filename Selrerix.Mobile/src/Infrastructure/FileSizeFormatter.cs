/*
 * Formats a byte count with one decimal place and a 1024-based unit suffix.
 */
namespace Selrerix.Mobile.Infrastructure
{
    public static class FileSizeFormatter
    {
        private static readonly string[] _suffixes = { "Bytes", "KB", "MB", "GB", "TB", "PB" };

        public static string FormatSize(long bytes)
        {
            var counter = 0;
            decimal number = bytes;
            // Because of rounding, the unit steps up once the value exceeds half of the next unit.
            // For example, 600 bytes gives 600/1024 ≈ 0.59, which rounds to 1, so the output is
            // "0.6 KB".
            while (decimal.Round(number / 1024) >= 1)
            {
                number = number / 1024;
                counter++;
            }
            return string.Format("{0:n1} {1}", number, _suffixes[counter]);
        }
    }
}
