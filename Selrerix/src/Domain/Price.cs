/*
 * Holds a full amount and a discounted amount that arithmetic changes together. For example, new
 * `Price(100, 80)` + 10 gives (110, 90), and * 2 then gives (220, 180). Comparisons with a bare
 * decimal look only at `Amount`, while `Price`-to-`Price` equality needs both parts equal. A
 * decimal converts implicitly into a `Price` whose two parts are equal.
 */
namespace Selrerix.Domain
{
    public struct Price
    {
        public decimal Amount { get; }
        public decimal Discounted { get; }

        public Price(decimal amount)
            :this(amount, amount)
        { }

        public Price(decimal amount, decimal discounted)
        {
            Amount = amount;
            Discounted = discounted;
        }

        public override bool Equals(object obj)
        {
            return obj is Price && 
                Amount == ((Price) obj).Amount && 
                Discounted == ((Price) obj).Discounted;
        }

        public override int GetHashCode()
        {
            // XOR of the two hashes: (100, 80) and (80, 100) hash alike, which is allowed since
            // they still compare unequal.
            return Amount.GetHashCode() ^ Discounted.GetHashCode();
        }

        public static bool operator ==(Price a, Price b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Price a, Price b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Each part is added separately; decimal overflow throws `OverflowException`.
        /// </summary>
        public static Price operator +(Price a, Price b)
        {
            return new Price(a.Amount + b.Amount, a.Discounted + b.Discounted);
        }

        public static Price operator +(Price a, decimal value)
        {
            return new Price(a.Amount + value, a.Discounted + value);
        }

        public static Price operator -(Price a, Price b)
        {
            return new Price(a.Amount - b.Amount, a.Discounted - b.Discounted);
        }

        public static Price operator *(Price a, decimal multiplier)
        {
            return new Price(a.Amount * multiplier, a.Discounted * multiplier);
        }

        public static Price operator *(Price a, int multiplier)
        {
            return new Price(a.Amount * multiplier, a.Discounted * multiplier);
        }

        /// <summary>
        /// A zero divider throws `DivideByZeroException`.
        /// </summary>
        public static Price operator /(Price a, decimal divider)
        {
            return new Price(a.Amount / divider, a.Discounted / divider);
        }

        /// <summary>
        /// Checks `Amount` only, so `Price(100, 80) == 100m` is true while `Price(100, 80) ==
        /// (Price)100m` is false.
        /// </summary>
        public static bool operator ==(Price a, decimal amount)
        {
            return a.Amount == amount;
        }

        public static bool operator !=(Price a, decimal amount)
        {
            return a.Amount != amount;
        }

        public static bool operator >(Price a, decimal amount)
        {
            return a.Amount > amount;
        }

        public static bool operator <(Price a, decimal amount)
        {
            return a.Amount < amount;
        }

        public static bool operator >=(Price a, decimal amount)
        {
            return a.Amount >= amount;
        }

        public static bool operator <=(Price a, decimal amount)
        {
            return a.Amount <= amount;
        }

        public static implicit operator Price(decimal value)
        {
            return new Price(value);
        }
    }
}
