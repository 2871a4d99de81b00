/*
 * Contract for Google, Facebook and Apple sign-in, each with its own result type, plus
 * LogoutIfNeeded.
 */
using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Mobile.Services;

public interface ISocialAuthService
{
    Task<GoogleAuthResult> GoogleAuth(string clientId);

    Task<FacebookAuthResult> FacebookAuth(string clientId, string clientRedirect);

    Task<AppleAuthResult> AppleAuth();

    Task LogoutIfNeeded();
}
