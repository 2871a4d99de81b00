/*
 * Closed int range checked by the base constructor.
 */
namespace Selrerix.Domain
{
    public class NumericRange : Range<int>
    {
        private NumericRange() { }

        public NumericRange(int min, int max)
            : base(min, max)
        {
        }
    }
}
