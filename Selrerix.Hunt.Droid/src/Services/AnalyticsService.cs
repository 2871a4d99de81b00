/*
 * Sends analytics to Firebase Analytics on Android: it switches collection on or off, sets a
 * user-role property, and logs custom events and screen views. Event data dictionaries are
 * flattened into an Android Bundle according to each value's runtime type. A screen view is logged
 * only when the view model's name prefix matches a type in this assembly marked with
 * MvxFragmentPresentationAttribute. That type list is built once by reflection, on the first
 * screen view, and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Firebase.Analytics;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Services;

namespace Selrerix.Hunt.Droid.Services
{
    public class AnalyticsService : AnalyticsServiceBase
    {
        #region Fields

        private readonly FirebaseAnalytics _firebaseAnalytics;

        /// <summary>
        /// Built lazily and thread-safely (the true flag) on first use from TrackScreen, so the
        /// reflection scan runs once and not during construction.
        /// </summary>
        private readonly Lazy<List<Type>> _fragmentTypesChache;

        #endregion

        #region Constructor

        public AnalyticsService(ISettingsService settingsService, IMvxMessenger messenger) : base(settingsService, messenger)
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);

            _fragmentTypesChache = new Lazy<List<Type>>(InitializeFragmentTypesCache, true);
        }

        #endregion

        #region Overrides

        public override void Enable()
        {
            // Base state is updated first, then Firebase collection is switched to match; Disable
            // follows the same order.
            base.Enable();

            _firebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        }

        public override void Disable()
        {
            base.Disable();

            _firebaseAnalytics.SetAnalyticsCollectionEnabled(false);
        }


        public override void SetUserRole(string userRole) 
        {
            _firebaseAnalytics.SetUserProperty(AnalyticsConstants.Param.UserRole, userRole);
        }


        public override void TrackEvent(string name, IDictionary<string, object>? data)
        {
            if(data == null)
            {
                return;
            }

            var bundle = new Bundle();

            // Entries with a null key or value are dropped, so the ToString fallback below never
            // receives null.
            foreach (var pair in data.Where(x => x.Key != null && x.Value != null))
            {
                var key = pair.Key!;
                switch (pair.Value)
                {
                    case bool b:
                        bundle.PutBoolean(key, b);
                        break;
                    case double d:
                        bundle.PutDouble(key, d);
                        break;
                    // Bundle has no decimal slot, so decimals are stored as doubles and can lose
                    // digits beyond double precision.
                    case decimal d:
                        bundle.PutDouble(key, (double)d);
                        break;
                    case float f:
                        bundle.PutFloat(key, f);
                        break;
                    case int i:
                        bundle.PutInt(key, i);
                        break;
                    case long l:
                        bundle.PutLong(key, l);
                        break;
                    case string s:
                        bundle.PutString(key, s);
                        break;
                    // Any other type, such as an enum or a DateTime, is stored as its ToString
                    // text.
                    default:
                        bundle.PutString(key, pair.Value.ToString());
                        break;
                }
            }

            _firebaseAnalytics.LogEvent(name, bundle);
        }


        public override void TrackScreen(string className, string name)
        {
            // Every "ViewModel" in the name is removed before the prefix test. For example,
            // "BookingsViewModel" becomes "Bookings", which matches "BookingsFragment" and also
            // any other marked type whose name starts with "Bookings". With no match, nothing is
            // logged.
            var packageExists = _fragmentTypesChache.Value.Any(x => x.Name.StartsWith(className.Replace("ViewModel", "")));
            if (packageExists)
            {
                var bundle = new Bundle();
                bundle.PutString("screen_class", className);
                bundle.PutString("screen_name", name);

                _firebaseAnalytics.LogEvent("screen_view", bundle);
            }
        }

        #endregion

        #region Private methods

        private List<Type> InitializeFragmentTypesCache()
        {
            // Only types declared in this Droid assembly are scanned, and inherited attributes
            // count because of the true argument.
            var thisAssembly = Assembly.GetExecutingAssembly();
            return thisAssembly.GetTypes()
                               .Where(x => x.GetCustomAttributes(typeof(MvxFragmentPresentationAttribute), true).Length > 0)
                               .ToList();
        }

        #endregion
    }
}
