/*
 * Classifies agent values as mobile apps and maps display names back to agent values through the
 * cached enum metadata.
 */
using System;
using System.Linq;
using Selrerix.EnumHelpers;

namespace Selrerix
{
    public static class SelrerixAgentHelper
    {
        public static bool IsMobileApp(this SelrerixAgent agent)
            => agent switch
            {
                SelrerixAgent.IOSMobileApp    => true,
                SelrerixAgent.AndroidMobileApp => true,
                SelrerixAgent.MobileApp       => true,
                _ => false
            };

        public static SelrerixAgent? Parse(string value)
        {
            // SingleOrDefault throws if two members share the display name; matching is
            // case-sensitive, and no match gives null.
            var info = EnumCache.GetInfo(typeof(SelrerixAgent))
                                .SingleOrDefault(i => i.DisplayName.Equals(value));
            var enumValue = info?.Value;
            return enumValue == null ? null : EnumExtensions.ToEnum<SelrerixAgent>(enumValue);
        }
    }
}
