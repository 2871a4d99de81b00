/*
 * Declares app start-up operations: one awaitable service initialization, plus synchronous
 * analytics, notification, badge and service starters.
 */
using System.Threading.Tasks;


using Microsoft.Extensions.Logging;

namespace Selrerix.Hunt.Services
{
    public interface IStartupService
    {
        Task InitializeServices();

        void StartAnalytics();

        void StartNotifications();

        void UpdateAppBadge();

        void StartServices();
    }
}
