/*
 * Exposes current badge info and a call to update the app badge.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.Services;

public interface IAppBadgesService
{
    AppBadgesInfo Badges { get; }
    
    void UpdateAppBadge();
}
