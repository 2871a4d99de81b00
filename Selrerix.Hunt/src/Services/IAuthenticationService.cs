/*
 * Login contract: password login with an optional secret, social, secret-only and biometric login,
 * logout, and biometric enable, disable and reset. Initialize, ResetAuthentication and
 * EnableBiometrics report success as a bool.
 */
using Selrerix.Mobile.Infrastructure;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IAuthenticationService
{
    bool IsLoggedIn { get; }

    Task<bool> Initialize();

    Task Login(string userName, string password, string secret = null);

    Task SocialLogin(SocialPlatform platform);

    Task SecretLogin(string email);

    Task BiometricsLogin();
    
    Task Logout();

    Task<bool> ResetAuthentication();

    Task<bool> EnableBiometrics(string email, string password);

    void DisableBiometrics();

    void ResetBiometrics();
}
