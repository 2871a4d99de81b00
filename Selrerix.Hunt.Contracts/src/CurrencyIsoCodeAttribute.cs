/*
 * Attaches a three-letter ISO 4217 code to a Currency member; CurrencyExtensions reads it by
 * reflection.
 */
namespace Selrerix.Hunt
{
    using System;

    public class CurrencyIsoCodeAttribute : Attribute
    {
        public string Iso4217Alpha3 { get; set; }
    }
}
