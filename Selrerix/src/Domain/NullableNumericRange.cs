/*
 * Int range with optional ends, checked by the base constructor.
 */
namespace Selrerix.Domain
{
    public class NullableNumericRange : NullableRange<int>
    {
        private NullableNumericRange() { }

        public NullableNumericRange(int? min, int? max)
            : base(min, max)
        {
        }
    }
}
