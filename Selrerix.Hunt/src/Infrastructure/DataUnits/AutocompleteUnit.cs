/*
 * Stored autocomplete entry with a text Value and an AutocompleteDataType. Id is redeclared here
 * with AutoIncrement. The enum property is marked Ignore and casts to and from the int column
 * TypeNumber, which is what SQLite actually stores.
 */
using System;

using Selrerix.Hunt.Models;

using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class AutocompleteUnit : DataUnit
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Value { get; set; }

        [Ignore]
        public AutocompleteDataType Type
        {
            get
            {
                return (AutocompleteDataType)TypeNumber;
            }
            set
            {
                TypeNumber = (int)value;
            }
        }

        public int TypeNumber { get; set; }
    }
}
