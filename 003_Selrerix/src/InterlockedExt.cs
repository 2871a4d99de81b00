using System.Threading;

namespace Selrerix
{
    /// <summary>
    /// Decrement then clamp are two separate atomic steps, so another thread can see the value
    /// below minValue in between.
    /// </summary>
    public static class InterlockedExt
    {
        /// <param name="location"> The variable whose value is to be decremented</param>
        /// <param name="minValue"> The min value possible</param>
        /// <returns> The decremented value</returns>
        public static int DecrementToMin(ref int location, int minValue)
        {
            var val = Interlocked.Decrement(ref location);

            if (val < minValue)
            {
                // The exchange overwrites any change other threads made after the decrement.
                Interlocked.Exchange(ref location, minValue);
                val = minValue;
            }

            return val;
        }
    }
}
