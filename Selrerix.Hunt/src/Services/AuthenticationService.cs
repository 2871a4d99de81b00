/*
 * Manages the app's signed-in state. Login responses from the web API (password, social provider,
 * or credentials kept by the biometrics service) become a TokensContainer, which is saved as JSON
 * in secure storage and then pushed into the web API service as an auth cookie and JWT tokens.
 * Initialize restores the stored tokens and subscribes to the web API's refresh events, whose
 * handlers rewrite or clear the stored tokens. IsLoggedIn is set by Initialize, AfterLoginAction
 * and AfterLogoutAction, and each login or logout is announced through the messenger. Logout and
 * ResetAuthentication both end in AfterLogoutAction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace Selrerix.Hunt.Services {
    public class AuthenticationService : IAuthenticationService {
        private readonly IWebApiService _webApiService;
        private readonly IConfigurationService _configurationService;

        private readonly ISettingsService _settingsService;
        private readonly ISecureStorageService _securedStorageService;
        private readonly ISocialAuthService _socialAuthService;
        private readonly IBiometricsService _biometricService;
        private readonly IMvxMessenger _messenger;
        private readonly INotificationService _notificationService;
        private readonly ILogger _logger;

        /// <summary>
        /// Secure-storage key for the serialized TokensContainer; ReadStoredTokens reads it and
        /// StoreTokens overwrites or nulls it.
        /// </summary>
        private const string TokensStorageKey = "TokensContainer";

        /// <summary>
        /// Serializes ResetAuthentication. A caller that waits behind a successful reset finds
        /// IsLoggedIn false and returns true without repeating the logout steps.
        /// </summary>
        private readonly SemaphoreLocker _resetAuthLocker = new SemaphoreLocker();
        /// <summary>
        /// Serializes the two refresh handlers, so saving refreshed tokens and clearing them on
        /// failure never interleave.
        /// </summary>
        private readonly SemaphoreLocker _refreshTokensLocker = new SemaphoreLocker();


        public AuthenticationService(IWebApiService webApiService, ISocialAuthService socialAuthService,
            IConfigurationService configurationService, ISettingsService settingsService, ISecureStorageService securedStorageService,
            IBiometricsService biometricService, IMvxMessenger messenger,
            INotificationService notificationService, ILogger<AuthenticationService> logger) {
            _webApiService = webApiService;
            _configurationService = configurationService;

            _settingsService = settingsService;
            _securedStorageService = securedStorageService;
            _socialAuthService = socialAuthService;
            _biometricService = biometricService;
            _messenger = messenger;
            _notificationService = notificationService;
            _logger = logger;
        }

        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Missing or unreadable tokens yield null and isValidTokens false, but null is still
        /// passed to SetWebApiTokens, which leaves the web API with no cookie or JWT. Roles are not
        /// part of the token container, so they are restored from the persisted CurrentUser.
        /// </summary>
        public async Task<bool> Initialize() {
            TokensContainer tokens = await ReadStoredTokens();
            bool isValidTokens = tokens?.IsValid ?? false;

            SetWebApiTokens(tokens);

            // These handlers keep secure storage in step with refreshes the web API performs on
            // its own.
            _webApiService.TokensRefreshed += OnTokensRefreshed;
            _webApiService.TokensRefreshFailed += OnTokensRefreshFailed;

            IsLoggedIn = isValidTokens;
            if (IsLoggedIn) {
                var user = _settingsService.CurrentUser;
                if (user != null)
                    _settingsService.CurrentUserRoles = user.Roles.ToArray();
            }

            return IsLoggedIn;
        }

        public async Task Login(string userName, string password, string secret = null) {
            // LoggingInEvent goes out before the API call; if the call throws, AfterLoginAction
            // never runs and the tokens and IsLoggedIn stay as they were.
            await BeforeLoginAction(userName, password);
            Tuple<string, Commands.Security.LoginResponse> loginResult = await _webApiService.Login(userName, password, secret, true);
            await AfterLoginAction(loginResult, userName, password);

            _logger.LogTrace($"Native user has logged into the system: {userName}");
        }

        public async Task SocialLogin(SocialPlatform platform) {
            string provider = null;
            string externalToken = null;
            string appleClientId = null;
            string firstName = null;
            string lastName = null;

            // The three platform checks are independent; a platform matching none leaves provider
            // and token null, and the request is still sent.
            if (platform == SocialPlatform.Google) {
                string clientId = _configurationService.GoogleClientId;
                GoogleAuthResult authResult = await _socialAuthService.GoogleAuth(clientId);

                provider = "Google";
                externalToken = authResult.IdToken;
            }

            if (platform == SocialPlatform.Facebook) {
                string clientId = _configurationService.FacebookClientId;
                string clientRedirect = _configurationService.FacebookClientRedirect;
                FacebookAuthResult authResult = await _socialAuthService.FacebookAuth(clientId, clientRedirect);

                provider = "Facebook";
                // Limited-auth results are sent with their AuthenticationToken, other results with
                // their AccessToken.
                externalToken = authResult.IsLimitedAuth
                    ? authResult.AuthenticationToken
                    : authResult.AccessToken;
            }

            if (platform == SocialPlatform.Apple) {
                const string appleUserIdKey = "_appleUserIdKey";
                const string appleUserFirstNameKey = "_appleUserFirstNameKey";
                const string appleUserLastNameKey = "_appleUserLastNameKey";

                AppleAuthResult authResult = await _socialAuthService.AppleAuth();
                string storedUserId = await _securedStorageService.Read(appleUserIdKey);
                // A different Apple user id overwrites all three stored values, possibly with null
                // names. The same user only overwrites a name when the new one is non-empty, so a
                // sign-in that returns no names keeps those saved earlier.
                if (string.IsNullOrEmpty(storedUserId) || storedUserId != authResult.UserId) {
                    await _securedStorageService.Store(appleUserIdKey, authResult.UserId);
                    await _securedStorageService.Store(appleUserFirstNameKey, authResult.FirstName);
                    await _securedStorageService.Store(appleUserLastNameKey, authResult.LastName);
                } else if (storedUserId == authResult.UserId) {
                    if (!string.IsNullOrEmpty(authResult.FirstName))
                        await _securedStorageService.Store(appleUserFirstNameKey, authResult.FirstName);
                    if (!string.IsNullOrEmpty(authResult.LastName))
                        await _securedStorageService.Store(appleUserLastNameKey, authResult.LastName);
                }

                provider = "Apple";
                externalToken = authResult.AuthorizationCode;
                appleClientId = _configurationService.AppBundle;
                // Names are read back from storage rather than taken from authResult, so the
                // request carries the preserved values.
                firstName = await _securedStorageService.Read(appleUserFirstNameKey);
                lastName = await _securedStorageService.Read(appleUserLastNameKey);
            }

            var request = new ExternalLoginRequest {
                Provider = provider,
                Token = externalToken,
                ClientId = appleClientId,
                TimezoneOffset = (int)DateTimeOffset.Now.Offset.TotalMinutes,
                FirstName = firstName,
                LastName = lastName,
                UseRefreshToken = true
            };

            Tuple<string, Commands.Security.LoginResponse> loginResult = await _webApiService.ExternalLogin(request);
            // No email or password exists for social logins, so LoggedInEvent carries the platform
            // instead.
            await AfterLoginAction(loginResult, null, null, platform);

            _logger.LogTrace($"{request.Provider} user has logged into the system");
        }

        /// <summary>
        /// Only asks the server to send a login secret; tokens and IsLoggedIn are left untouched.
        /// </summary>
        public async Task SecretLogin(string email) {
            var request = new Commands.Security.SendLoginSecretRequest {
                Email = email,
            };
            await _webApiService.SecretLogin(request);
        }

        public async Task BiometricsLogin() {
            Tuple<bool, string, string> biometricsData;

            try {
                biometricsData = await _biometricService.GetCredentials();
            } catch (Exception e) {
                // Only failures from reading the credentials are wrapped; exceptions from Login
                // below propagate unchanged.
                throw new DomainViolationException("Biometrics login failed", e.Message);
            }

            bool success = biometricsData.Item1;
            // When Item1 is false, the method returns without logging in and without an error.
            if (success) {
                string userName = biometricsData.Item2;
                string password = biometricsData.Item3;

                await Login(userName, password);
            }
        }

        public async Task Logout() {
            // Push notifications are unregistered before the server logout, while the session
            // still exists.
            await _notificationService.Unregister(true);

            await _webApiService.Logout();
            await _socialAuthService.LogoutIfNeeded();

            // The refresh token must be read before AfterLogoutAction clears storage. The `==
            // false` test skips revocation when the container or its JwtTokens are null, and also
            // when the refresh token is expired.
            TokensContainer tokens = await ReadStoredTokens();
            if (tokens?.JwtTokens?.IsRefreshTokenExpired == false) {
                var revokeTokenRequest = new Commands.Security.User.RevokeRefreshTokenRequest { RefreshToken = tokens.JwtTokens.RefreshToken };
                // Not awaited: revocation runs in the background, and a failure is only logged at
                // debug level, so it never blocks or fails the logout.
                _webApiService.RevokeRefreshToken(revokeTokenRequest).HandleException(e => _logger.LogDebug(e, "Revoke refresh token failed"));
            }

            await AfterLogoutAction(true);
        }

        /// <summary>
        /// Returns true when already logged out or after a successful local reset, and false if any
        /// step throws. Unlike Logout, it makes no server logout or revoke call and keeps the
        /// biometrics setting.
        /// </summary>
        public async Task<bool> ResetAuthentication() {
            return await _resetAuthLocker.LockAsync(async () => {
                try {
                    if (!IsLoggedIn)
                        return true;

                    await _notificationService.Unregister(false);
                    await _socialAuthService.LogoutIfNeeded();
                    await AfterLogoutAction(false);

                    return true;
                } catch (Exception ex) {
                    _logger.LogDebug(ex, "Reset authentication error");
                    return false;
                }
            });
        }

        public async Task<bool> EnableBiometrics(string email, string password) {
            // When biometrics are unavailable, nothing is saved or published. Otherwise the
            // setting mirrors whether SaveCredentials succeeded.
            if (!_biometricService.Available)
                return false;

            bool enabled = await _biometricService.SaveCredentials(email, password);
            _settingsService.UseBiometricsAuth = enabled;
            _messenger.Publish(new BiometricLoginChangedEvent(this, enabled));
            return enabled;
        }

        /// <summary>
        /// Sets the preference to false, an explicit opt-out, whereas ResetBiometrics sets it to
        /// null.
        /// </summary>
        public void DisableBiometrics() {
            _settingsService.UseBiometricsAuth = false;
            _biometricService.RemoveCredentials();
            _messenger.Publish(new BiometricLoginChangedEvent(this, false));
        }

        /// <summary>
        /// Used by manual logout; a null preference differs from the false written by
        /// DisableBiometrics.
        /// </summary>
        public void ResetBiometrics() {
            _settingsService.UseBiometricsAuth = null;
            _biometricService.RemoveCredentials();
            _messenger.Publish(new BiometricLoginChangedEvent(this, false));
        }

        private Task BeforeLoginAction(string userName, string password) {
            _messenger.Publish(new LoggingInEvent(this, userName, password));
            return Task.CompletedTask;
        }
        
        private async Task AfterLoginAction(Tuple<string, Commands.Security.LoginResponse> result, string email = null, string password = null, SocialPlatform? platform = null) {
            // Item1 is the auth cookie and Item2 the login response body.
            string authCookie = result.Item1;
            Commands.Security.LoginResponse loginResult = result.Item2;

            var tokens = TokensContainer.FromResponse(authCookie, loginResult);

            // Tokens are saved and installed before IsLoggedIn is set and LoggedInEvent is
            // published, so subscribers can already make authenticated calls.
            await UpdateTokens(tokens);

            IsLoggedIn = true;

            // Roles may be null in the response; the null-conditional then stores null instead of
            // throwing.
            _settingsService.CurrentUserRoles = loginResult.Roles?.ToArray();

            _notificationService.RegisterLocal();

            _messenger.Publish(new LoggedInEvent(this, email, password, loginResult.Roles?.ToArray(), platform));
        }

        private async Task AfterLogoutAction(bool manualLogout) {
            // Clears both the stored tokens and the web API's cookie and JWT before state flips
            // and LoggedOutEvent is published.
            await UpdateTokens(null);

            IsLoggedIn = false;

            // Only a user-initiated logout clears saved biometric credentials; a reset keeps them
            // for the next biometric login.
            if (manualLogout)
                ResetBiometrics();

            _settingsService.CurrentUserRoles = null;

            _messenger.Publish(new LoggedOutEvent(this));
        }

        /// <summary>
        /// Any exception while reading or deserializing yields null, which callers treat as having
        /// no tokens.
        /// </summary>
        private async Task<TokensContainer> ReadStoredTokens() {
            try {
                string storedTokens = await _securedStorageService.Read(TokensStorageKey);
                return JsonConvert.DeserializeObject<TokensContainer>(storedTokens);
            } catch {
                return null;
            }
        }

        /// <summary>
        /// A null container is stored as a null string rather than removed, and ReadStoredTokens
        /// then returns null.
        /// </summary>
        private async Task StoreTokens(TokensContainer tokens) {
            if (tokens != null)
                await _securedStorageService.Store(TokensStorageKey, JsonConvert.SerializeObject(tokens));
            else
                await _securedStorageService.Store(TokensStorageKey, (string)null);
        }

        private void SetWebApiTokens(TokensContainer tokens) {
            _webApiService.SetAuthCookie(tokens?.AuthCookie);
            _webApiService.SetJwtToken(tokens?.JwtTokens);
        }

        /// <summary>
        /// Persist first, then install, so storage never lags behind what the web API is using.
        /// </summary>
        private async Task UpdateTokens(TokensContainer tokens) {
            await StoreTokens(tokens);
            SetWebApiTokens(tokens);
        }


        /// <summary>
        /// Merges the refreshed JWT into the stored container and keeps its auth cookie. With
        /// nothing stored, the new container holds only the JWT. Being async void, its exceptions
        /// do not reach the event raiser.
        /// </summary>
        private async void OnTokensRefreshed(object sender, JwtTokens e) {
            await _refreshTokensLocker.LockAsync(async () => {
                JwtTokens newTokens = e;
                
                TokensContainer tokens = await ReadStoredTokens() ?? new TokensContainer();
                tokens.JwtTokens = newTokens;
                await UpdateTokens(tokens);
                
                _logger.LogTrace("New tokens updated and saved in storage");
            });
        }
        
        private async void OnTokensRefreshFailed(object sender, EventArgs e) {
            await _refreshTokensLocker.LockAsync(async () => {
                // Tokens are cleared here even if ResetAuthentication then returns early because
                // IsLoggedIn is already false.
                await UpdateTokens(null);
                // ResetAuthentication takes _resetAuthLocker, not this lock, so calling it inside
                // the refresh lock does not wait on itself.
                await ResetAuthentication();
                
                _logger.LogTrace("Reset authentication on refresh tokens failure");
            });
        }
    }
}
