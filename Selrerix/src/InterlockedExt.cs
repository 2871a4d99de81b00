using System.Threading;

namespace Selrerix
{
    /// <summary>
    /// Decrement and clamp are applied together in one atomic compare-and-swap, so another thread
    /// never sees the value below minValue.
    /// </summary>
    public static class InterlockedExt
    {
        /// <param name="location"> The variable whose value is to be decremented</param>
        /// <param name="minValue"> The min value possible</param>
        /// <returns> The decremented value</returns>
        public static int DecrementToMin(ref int location, int minValue)
        {
            int initial, val;
            do
            {
                initial = Volatile.Read(ref location);
                val = initial - 1;

                if (val < minValue)
                {
                    // The swap only succeeds if no other thread changed the value meanwhile.
                    val = minValue;
                }
            } while (Interlocked.CompareExchange(ref location, val, initial) != initial);

            return val;
        }
    }
}
