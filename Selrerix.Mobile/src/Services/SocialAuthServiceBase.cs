/*
 * Gives Google, Facebook and Apple sign-in one error contract around the native calls a subclass
 * implements. Each public auth method hands its native call to ExceptionGuardedSocialAuth. That
 * method turns a TaskCanceledException into a plain OperationCanceledException and wraps any other
 * failure in SocialAuthException, which carries the original message and inner exception. Logout
 * is passed straight through without this wrapping.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Infrastructure;
using Microsoft.Extensions.Logging;

namespace Selrerix.Mobile.Services;

public abstract class SocialAuthServiceBase : ISocialAuthService
{
    protected readonly ILogger _logger;


    public SocialAuthServiceBase(ILoggerFactory loggerFactory)
    {
        // The logger category is the runtime subclass name, not this base class.
        _logger = loggerFactory.CreateLogger(GetType().Name);
    }

    protected abstract Task<GoogleAuthResult> GoogleNativeAuth(string clientId);
    protected abstract Task<FacebookAuthResult> FacebookNativeAuth(string clientId, string clientRedirect);
    protected abstract Task<AppleAuthResult> AppleNativeAuth();
    protected abstract Task LogoutNativeAccount();

    public Task<GoogleAuthResult> GoogleAuth(string clientId) => 
        ExceptionGuardedSocialAuth(() => GoogleNativeAuth(clientId), SocialPlatform.Google);

    public Task<FacebookAuthResult> FacebookAuth(string clientId, string clientRedirect) => 
        ExceptionGuardedSocialAuth(() => FacebookNativeAuth(clientId, clientRedirect), SocialPlatform.Facebook);

    public Task<AppleAuthResult> AppleAuth() => 
        ExceptionGuardedSocialAuth(() => AppleNativeAuth(), SocialPlatform.Apple);

    public Task LogoutIfNeeded()
    {
        return LogoutNativeAccount();
    }

    private async Task<TAuthResult> ExceptionGuardedSocialAuth<TAuthResult>(Func<Task<TAuthResult>> authFunc, SocialPlatform platform)
    {
        try
        {
            return await authFunc();
        }
        catch (TaskCanceledException)
        {
            _logger.LogTrace($"Social {platform} auth was canceled");
            throw new OperationCanceledException();
        }
        catch (Exception e)
        {
            _logger.LogDebug($"Error on social {platform} auth. {e.Message}");
            throw new SocialAuthException(e.Message, e);
        }
    }
}
