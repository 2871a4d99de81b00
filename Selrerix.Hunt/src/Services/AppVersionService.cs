/*
 * Checks the mobile app version through the web API. It sends a request with no fields set and
 * returns the API's task unchanged.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.MobileApp;

namespace Selrerix.Hunt.Services
{
    public class AppVersionService : IAppVersionService
    {
        private readonly IWebApiService _webApiService;

        public AppVersionService(IWebApiService webApiService)
        {
            _webApiService = webApiService;
        }

        public Task<CheckMobileAppVersionResponse> CheckAppVerion()
        {
            return _webApiService.CheckAppVersion(new CheckMobileAppVersionRequest());
        }
    }
}
