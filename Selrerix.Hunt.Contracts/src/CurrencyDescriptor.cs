/*
 * Captures a Currency value at construction as four read-only properties: the enum itself, its
 * DisplayName as Sign, its Description as Name, and its ISO 4217 code, which is null when the
 * member has no CurrencyIsoCodeAttribute.
 */
namespace Selrerix.Hunt
{
    using Selrerix.EnumHelpers;

    public class CurrencyDescriptor
    {
        public Currency Currency { get; private set; }
        public string Sign { get; private set; }
        public string IsoAlpha3 { get; private set; }
        public string Name { get; private set; }

        public CurrencyDescriptor(Currency currency)
        {
            this.Currency = currency;
            this.Sign = currency.DisplayName();
            this.IsoAlpha3 = currency.GetIso4217Alpha3Code();
            this.Name = currency.Description();
        }
    }
}
