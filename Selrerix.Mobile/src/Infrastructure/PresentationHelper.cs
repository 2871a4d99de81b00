/*
 * Builds MvvmCross presentation bundles that carry string key/value pairs, and reads them back
 * from view-model requests. A navigation mode travels under the key "PresentationNavigationMode"
 * as the enum member's name. The creating helpers write it with ToString, and the checks read it
 * with either ToString comparison or TryParse, so both sides must use the same enum.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrerix.Mobile.Infrastructure
{
    public static class PresentationHelper
    {
        public static string PresentationNavigationModeKey
            => nameof(PresentationNavigationMode);

        /// <summary>
        /// These properties build a new bundle on every read rather than caching one.
        /// </summary>
        public static MvxBundle ChildPresentaion
            => CreateNavigationPresentation(PresentationNavigationMode.Child);
        
        public static MvxBundle PushNotificationPresentation
            => CreateNavigationPresentation(PresentationNavigationMode.PushNotification);
        
        public static MvxBundle ClearStackPresentation
            => CreateNavigationPresentation(PresentationNavigationMode.ClearStack);

        public static MvxBundle CreatePresentationBundle(params KeyValuePair<string, string>[] presentationParams)
        {
            // Duplicate keys make ToDictionary throw ArgumentException. A null array passes a null
            // dictionary to MvxBundle.
            var bundleParams = presentationParams?.ToDictionary(k => k.Key, v => v.Value);
            var bundle = new MvxBundle(bundleParams);
            return bundle;
        }

        public static MvxBundle CreatePresentationBundle(string key, string value)
        {
            var bundleParam = new Dictionary<string, string> { { key, value } };
            var bundle = new MvxBundle(bundleParam);
            return bundle;
        }
        
        public static MvxBundle CreateNavigationPresentation(PresentationNavigationMode navigationMode)
        {
            return CreatePresentationBundle(PresentationNavigationModeKey, navigationMode.ToString());
        }

        public static bool ContainsPresentationKey(this MvxViewModelRequest request, string key)
        {
            if (request?.PresentationValues == null)
                return false;

            return request.PresentationValues.ContainsKey(key);
        }

        public static bool ContainsPresentation(this MvxViewModelRequest request, string key, string value)
        {
            if (request?.PresentationValues == null)
                return false;

            // Values are compared with ordinal string equality, so "child" does not match "Child".
            return request.PresentationValues.TryGetValue(key, out var bundleValue) && bundleValue == value;
        }

        public static bool ContainsNavigationModeKey(this MvxViewModelRequest request, out string key)
        {
            var containsKey = request.ContainsPresentationKey(PresentationNavigationModeKey);
            // key is set to the constant only when it is present, so a caller can use it directly
            // for a lookup.
            key = containsKey ? PresentationNavigationModeKey : null;
            return containsKey;
        }

        public static bool ContainsNavigationMode(this MvxViewModelRequest request, out PresentationNavigationMode? navigationMode)
        {
            var bundleValue = null as string;
            // Comparing with == true turns a null PresentationValues into false. Enum.TryParse is
            // case-sensitive and also accepts numeric strings, so a stored "1" yields the mode
            // whose value is 1.
            if (request.PresentationValues?.TryGetValue(PresentationNavigationModeKey, out bundleValue) == true
                && Enum.TryParse(bundleValue, out PresentationNavigationMode enumValue))
            {
                navigationMode = enumValue;
                return true;
            }

            navigationMode = null;
            return false;
        }

        public static bool ContainsNavigationMode(this MvxViewModelRequest request, PresentationNavigationMode navigationMode)
        {
            // This overload matches the exact member name. A value stored as a number is found by
            // the out overload above but not by this one.
            return ContainsPresentation(request, PresentationNavigationModeKey, navigationMode.ToString());
        }
    }
}
