/*
 * Language flags stored in a long, one bit per language from Russian at 1 to Arabic at 1024.
 * Several languages combine with OR; for example, English | German is 6.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Territories
{
    [Flags]
    public enum ForeignLanguages : long
    {
        Russian = 1L,
        English = 1L << 1,
        German = 1L << 2,
        French = 1L << 3,
        Spanish = 1L << 4,
        Italian = 1L << 5,
        Portuguese = 1L << 6,
        Hungarian = 1L << 7,
        Finnish = 1L << 8,
        Afrikaans = 1L << 9,
        Arabic = 1L << 10,
    }
}
