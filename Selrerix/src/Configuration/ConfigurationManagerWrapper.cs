/*
 * Subclasses supply raw connection strings and app settings by name. This base splits
 * "key=value;..." strings with `ConnectionStringParser` to read single items. Typed reads go
 * through `ParseValue`, which handles enums on their own path and converts everything else with
 * `Convert.ChangeType`. Methods with and without a default differ in how a missing item is
 * treated.
 */
using System;

namespace Selrerix.Configuration
{
    public abstract class ConfigurationManagerWrapper
    {
        protected abstract string ConnectionString(string connectionStringName);

        protected abstract string AppSettings(string name);

        protected string ConnectionStringItem(string connectionStringName, string itemName)
        {
            var map = ConnectionStringParser.Parse(ConnectionString(connectionStringName));

            // A null connection string gives null, but a missing item makes the dictionary indexer
            // throw `KeyNotFoundException`.
            return map?[itemName];
        }

        protected TValue ConnectionStringItem<TValue>(string connectionStringName, string itemName)
        {
            var stringValue = ConnectionStringItem(connectionStringName, itemName);

            return ParseValue<TValue>(stringValue);
        }

        /// <summary>
        /// Unlike the overload without a default, returns `defaultValue` both when the string is
        /// null and when the item is absent.
        /// </summary>
        protected string ConnectionStringItem(string connectionStringName, string itemName, string defaultValue)
        {
            var map = ConnectionStringParser.Parse(ConnectionString(connectionStringName));

            if (map == null) 
                return defaultValue;

            if (map.TryGetValue(itemName, out string result))
                return result;

            return defaultValue;
        }

        protected virtual TValue AppSettings<TValue>(string name)
        {
            var stringValue = AppSettings(name);

            return ParseValue<TValue>(stringValue);
        }

        protected virtual string AppSettingsItem(string name, string itemName)
        {
            var map = ConnectionStringParser.Parse(AppSettings(name));

            return map?[itemName];
        }

        protected TValue AppSettingsItem<TValue>(string name, string itemName)
        {
            var stringValue = AppSettingsItem(name, itemName);

            return ParseValue<TValue>(stringValue);
        }

        private TValue ParseValue<TValue>(string stringValue)
        {
            var type = typeof(TValue);

            // Enums take a separate path because `Convert.ChangeType` does not convert strings to
            // enum types.
            if (type.IsEnum)
                return EnumHelpers.Enum<TValue>.Parse(stringValue);

            // A null string gives null for reference types but throws `InvalidCastException` for
            // value types such as int.
            return (TValue)Convert.ChangeType(stringValue, type);
        }
    }
}
