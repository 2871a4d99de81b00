/*
 * Newtonsoft.Json converter that writes [Flags] enums as an array of member names. It reads them
 * back from an array of names, a single name, an integer or null. CanConvert accepts a flags enum
 * or a nullable one; ReadJson unwraps Nullable<T> before parsing, and WriteJson lists every
 * declared member whose bits are all set in the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace Selrerix.Mobile.Infrastructure
{
    public class JsonEnumFlagConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type typeToConvert)
        {
            // For Nullable<T>, the attribute check on the nullable type itself finds nothing, so
            // the result is replaced by the check on T.
            var isFlagsEnum = typeToConvert.GetCustomAttributes<FlagsAttribute>().Any();
            var underlyingType = Nullable.GetUnderlyingType(typeToConvert);
            if (underlyingType != null)
                isFlagsEnum = underlyingType.GetCustomAttributes<FlagsAttribute>().Any();
            return isFlagsEnum;
        }


        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            var underlyingType = Nullable.GetUnderlyingType(objectType);
            if (underlyingType != null)
                objectType = underlyingType;
            if (reader.TokenType == Newtonsoft.Json.JsonToken.StartArray)
            {
                var valueNames = new List<string>();
                // Reads up to the closing bracket. Each element must be a string, so a number
                // inside the array raises JsonException.
                while (reader.Read() && reader.TokenType != Newtonsoft.Json.JsonToken.EndArray)
                {
                    if (reader.TokenType == Newtonsoft.Json.JsonToken.String)
                        valueNames.Add(reader.Value.ToString());
                    else
                        throw new Newtonsoft.Json.JsonException("Unsupported json value for enum");
                }
                // Names are parsed and ORed as 64-bit values. With Read=1 and Write=2,
                // ["Read","Write"] gives 1|2 = 3, and an empty array gives 0.
                return Enum.ToObject(objectType, valueNames.Aggregate(0L, (current, name) => current | Convert.ToInt64(Enum.Parse(objectType, name))));
            }
            else if (reader.TokenType == Newtonsoft.Json.JsonToken.String)
            {
                // Enum.Parse also accepts comma-separated names such as "Read, Write", as well as
                // numeric strings.
                return Enum.Parse(objectType, Convert.ToString(reader.Value));
            }
            else if (reader.TokenType == Newtonsoft.Json.JsonToken.Integer)
            {
                return Enum.ToObject(objectType, Convert.ToInt64(reader.Value));
            }
            else if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
            {
                return null;
            }
            else
                throw new Newtonsoft.Json.JsonException("Unsupported json value for enum");
        }


        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            var valuesToWrite = new List<object>();
            // HasFlag is always true for a zero-valued member, and a composite member is written
            // alongside its parts. For example, value 3 with None=0, Read=1, Write=2 and
            // ReadWrite=3 writes ["None","Read","Write","ReadWrite"].
            foreach (var customEnumValue in Enum.GetValues(value.GetType()))
                if ((value as Enum).HasFlag((Enum)customEnumValue))
                    valuesToWrite.Add(customEnumValue);

            var namesToWrite = valuesToWrite.Select(static x => x.ToString());
            writer.WriteStartArray();
            foreach (var nameToWrite in namesToWrite)
                writer.WriteValue(nameToWrite);
            writer.WriteEndArray();
        }
    }
}
