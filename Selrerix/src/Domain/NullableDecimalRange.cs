/*
 * Decimal range with optional ends; the order check comes from the base constructor.
 */
namespace Selrerix.Domain
{
    public class NullableDecimalRange : NullableRange<decimal>
    {
        private NullableDecimalRange() { }

        public NullableDecimalRange(decimal? min, decimal? max)
            : base(min, max)
        {
        }
    }
}
