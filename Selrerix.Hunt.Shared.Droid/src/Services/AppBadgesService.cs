/*
 * Android badge service that hands the settings service and messenger straight to the shared base
 * and adds nothing.
 */
using Selrerix.Hunt.Services;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Shared.Droid.Services;

public class AppBadgesService : AppBadgesServiceBase
{
    public AppBadgesService(ISettingsService settingsService, IMvxMessenger messenger) : base(settingsService, messenger)
    {
    }
}
