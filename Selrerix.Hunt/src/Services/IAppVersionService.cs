/*
 * One async call that returns a CheckMobileAppVersionResponse for the app version.
 */
using Selrerix.Hunt.Commands.MobileApp;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IAppVersionService
{
    Task<CheckMobileAppVersionResponse> CheckAppVerion();
}
