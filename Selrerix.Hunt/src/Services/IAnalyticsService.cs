/*
 * Analytics contract: an enable switch read through IsEnabled, a user role tag, and event and
 * screen tracking, with events carrying key-value data.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Services
{
    public interface IAnalyticsService
    {
        bool IsEnabled { get; }
        
        void Enable();

        void Disable();

        void SetUserRole(string userRole);
        
        void TrackEvent(string name, IDictionary<string, object> data);

        void TrackScreen(string className, string name);
    }
}
