/*
 * Splits on ';' (dropping empty segments) and then on '=' into a case-insensitive map with trimmed
 * keys; null input gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrerix.Configuration
{
    public static class ConnectionStringParser
    {
        public static IDictionary<string, string> Parse(string connectionString)
        {
            var pairStrings = connectionString?.Split(new [] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            return pairStrings?.Select(pair => pair.Split('=')).ToDictionary(kvp => kvp[0].Trim(), kvp => kvp[1], StringComparer.OrdinalIgnoreCase);
        }
    }
}
