/*
 * Generic pair of bounds; T has no constraint, and nothing enforces that Min is not greater than
 * Max.
 */
namespace Selrerix.Hunt.Dto
{
    public class RangeDto<T>
    {
        public T Min { get; set; }
        public T Max { get; set; }
    }
}
