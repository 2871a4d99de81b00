/*
 * Wraps the app's REST backend in typed async calls: each public method picks an HTTP verb and a
 * URL from IUrlService, then hands off to InvokeApiMethod, UploadFile, UploadFiles or
 * DownloadFile. InvokeApiMethod serializes the body to JSON and sends it through _client under a
 * per-call timeout or a caller token. GetResponse then deserializes a success body or turns a
 * failure into RemoteException or ConnectionException. _client runs on
 * RefreshTokenHttpClientHandler, which on a 401 refreshes the JWT pair, resends the request with
 * the new access token and reports the outcome through events this service re-raises. Login state
 * is shared between the cookie container, the client's default Bearer header and the handler's
 * Tokens, all set through SetAuthCookie and SetJwtToken.
 */
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.Api.Models.Bookings;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Api.Models.FavoriteTours;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Api.Models.MobileApp;
using Selrerix.Hunt.Api.Models.Notifications;
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.GiftCards.Hunter;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Commands.Hunters;
using Selrerix.Hunt.Commands.Hunters.Hunter;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.MobileApp;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Security;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Commands.Stripe;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.MobileApp;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Infrastructure;
using Humanizer;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Chat = Selrerix.Hunt.Api.Models.Chats.Chat;
using ChatMessage = Selrerix.Hunt.Api.Models.Chats.ChatMessage;
using GetPersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoRequest;
using GetPersonalInfoResponse = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;
using UpdatePersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.UpdatePersonalInfoRequest;
using GetPersonalInfoV2Request = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Request;
using GetPersonalInfoV2Response = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Response;
using GetNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesRequest;
using GetNotificationPreferencesResponse = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesResponse;
using UpdateNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.UpdateNotificationPreferencesRequest;
using CreateBookingRequest = Selrerix.Hunt.Commands.Bookings.CreateBookingRequest;
using CreateBookingResponse = Selrerix.Hunt.Commands.Bookings.CreateBookingResponse;
using ExternalLoginRequest = Selrerix.Hunt.Api.Models.Authentication.ExternalLoginRequest;
using ResetPasswordRequest = Selrerix.Hunt.Api.Models.Authentication.ResetPasswordRequest;
using GetBookingDetailsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingDetailsRequest;
using GetBookingsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingsRequest;
using CreateTransactionRequest = Selrerix.Hunt.Commands.Bookings.Hunter.CreateTransactionRequest;
using CreateTransactionResponse = Selrerix.Hunt.Commands.Bookings.Hunter.CreateTransactionResponse;

namespace Selrerix.Hunt.Services
{
    /// <summary>
    /// One instance owns two HttpClient objects. _client carries cookies, the app headers, the
    /// Bearer token and automatic token refresh. _filesClient is a bare client used only for
    /// downloads. Requests that go through InvokeApiMethod, UploadFile, UploadFiles or DownloadFile
    /// bump CurrentRequestsCount and raise RequestStarted and RequestFinished around the call.
    /// </summary>
    public class WebApiService : IWebApiService
    {
        /// <summary>
        /// Message handler under _client that watches for 401 responses. On a 401 it refreshes the
        /// token pair with the refresh endpoint and resends the failed request once with the new
        /// access token. It raises TokensRefreshed or TokensRefreshFailed so the owner can persist
        /// or drop the tokens.
        /// </summary>
        public class RefreshTokenHttpClientHandler : HttpClientHandler
        {
            /// <summary>
            /// The refresh currently in flight, or null when none is running. It is set under
            /// _refreshTokensLocker and cleared in the finally of RefreshTokensTask, so a later 401
            /// starts a new refresh.
            /// </summary>
            private Task<RefreshTokensResponse> _refreshTokensTask;
            /// <summary>
            /// Serializes the check-and-set of _refreshTokensTask in TryRefreshTokens, so requests
            /// that hit 401 together can await the same refresh instead of starting one each.
            /// </summary>
            private readonly SemaphoreLocker _refreshTokensLocker;
            private readonly IUrlService _urlService;
            private readonly ILogger _logger;

            public RefreshTokenHttpClientHandler(IUrlService urlService, ILogger logger)
                : base()
            {
                _refreshTokensLocker = new SemaphoreLocker();

                _urlService = urlService;
                _logger = logger;
            }

            /// <summary>
            /// The pair used for refreshing, set from outside through SetJwtToken. It is replaced
            /// on a successful refresh and set to null when the server refuses one. A null value
            /// makes every later refresh attempt return null at once.
            /// </summary>
            public JwtTokens Tokens { get; set; }
            /// <summary>
            /// Raised from the refresh task with the new pair after the handler's own Tokens have
            /// been replaced.
            /// </summary>
            public event EventHandler<JwtTokens> TokensRefreshed;
            /// <summary>
            /// Raised both when the server refuses the refresh (Tokens cleared) and when the
            /// refresh throws (Tokens kept).
            /// </summary>
            public event EventHandler TokensRefreshFailed;

            /// <summary>
            /// Every request sent through _client passes here. It is sent by the base handler
            /// first, and only its response is inspected.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // ContinueWith runs HandleResponse after the send, and Unwrap flattens the
                // resulting Task of Task. The caller therefore awaits the final response, which
                // may be the one from the retry.
                return base.SendAsync(request, cancellationToken).ContinueWith(
                    sendTask => HandleResponse(request, sendTask.Result, cancellationToken), cancellationToken).Unwrap();
            }

            /// <summary>
            /// Returns the response untouched unless it is a 401. On a 401 with no refreshed
            /// tokens, the original 401 goes back to GetResponse and ends up as a RemoteException.
            /// </summary>
            private async Task<HttpResponseMessage> HandleResponse(
                 HttpRequestMessage request, HttpResponseMessage response, CancellationToken cancellationToken)
            {
                if (response.StatusCode != HttpStatusCode.Unauthorized)
                    return response;

                // Several requests that get 401 at the same time may await the same task here and
                // so receive the same new pair.
                var tokens = await TryRefreshTokens(cancellationToken);
                var tokensRefreshed = tokens != null;
                if (!tokensRefreshed)
                    return response;

                _logger.LogTrace($"Try to make request again with new tokens");
                // Only this retried request gets the new token here. The default Authorization
                // header on _client changes only through SetJwtToken, so later requests keep the
                // old header until that is called.
                request.Headers.Authorization = new AuthenticationHeaderValue(
                    "Bearer", tokens.AccessToken);
                // HttpClient refuses to send the same HttpRequestMessage twice, so the retry goes
                // out as a copy carrying the new Authorization header.
                var cloneRequest = await CloneHttpRequestMessageAsync(request);
                // The retry calls base.SendAsync directly and skips HandleResponse. A second 401
                // is therefore returned as is, and no refresh loop can form.
                return await base.SendAsync(cloneRequest, cancellationToken);
            }

            /// <summary>
            /// The lock only guards reading and storing _refreshTokensTask, not the refresh itself.
            /// The refresh runs under the cancellation token of the request that started it.
            /// </summary>
            private Task<RefreshTokensResponse> TryRefreshTokens(CancellationToken cancellationToken)
            {
                return _refreshTokensLocker.LockAsync(
                    () => _refreshTokensTask ?? (_refreshTokensTask = RefreshTokensTask(cancellationToken)));
            }

            private async Task<RefreshTokensResponse> RefreshTokensTask(CancellationToken cancellationToken)
            {
                try
                {
                    // Yielding first keeps the finally below from running before the caller has
                    // stored this task.
                    await Task.Yield();
                    _logger.LogTrace("Unauthorized. Need refresh tokens");
                    // A refresh is attempted only when Tokens exist and IsRefreshable is true.
                    // Otherwise the chain below logs the first reason found and the task returns
                    // null, so the caller keeps its 401.
                    var canRefreshTokens = Tokens?.IsRefreshable ?? false;
                    if (!canRefreshTokens)
                    {
                        var logMessage = "Don't try to refresh tokens. ";
                        if (Tokens == null)                 logMessage += "Tokens are null";
                        else if (Tokens.IsAccessTokenEmpty) logMessage += "AccessToken is empty";
                        else if (Tokens.IsRefreshTokenEmpty)logMessage += "RefreshToken is empty";
                        else if (Tokens.IsRefreshTokenExpired) logMessage += "RefreshToken expired";

                        _logger.LogTrace(logMessage);
                        return null;
                    }

                    _logger.LogTrace("Refresh tokens started");
                    // Sends the current access token together with the refresh token. A
                    // non-success reply comes back as null, and an exception is rethrown into the
                    // catch below.
                    var tokens = await GetTokens(Tokens.AccessToken, Tokens.RefreshToken, cancellationToken);
                    if (tokens != null)
                    {
                        _logger.LogTrace($"New tokens received from refresh task");
                        // The handler's own copy is replaced before the event fires, so a refresh
                        // that starts later already uses the new refresh token.
                        Tokens = JwtTokens.FromResponse(tokens);
                        TokensRefreshed?.Invoke(this, Tokens);
                    }
                    else
                    {
                        _logger.LogTrace($"Failed to retrieve new tokens");
                        // A refused refresh clears Tokens. Any later 401 then skips refreshing
                        // until SetJwtToken supplies a new pair.
                        Tokens = null;
                        TokensRefreshFailed?.Invoke(this, EventArgs.Empty);
                    }

                    return tokens;
                }
                catch (Exception e)
                {
                    // An exception path still raises TokensRefreshFailed but leaves Tokens as they
                    // were. A later 401 can therefore try the refresh again.
                    _logger.LogTrace($"Refresh tokens task failed with exception: {e.Message}");
                    TokensRefreshFailed?.Invoke(this, EventArgs.Empty);
                    return null;
                }
                finally
                {
                    _logger.LogTrace("Refresh tokens finished!");
                    // Clearing the stored task lets the next 401 after this point start a fresh
                    // refresh rather than reuse this finished one.
                    _refreshTokensTask = null;
                }   
            }

            /// <summary>
            /// Posts the current pair as JSON to RefreshTokensUrl and returns the parsed
            /// RefreshTokensResponse, or null for a non-success status.
            /// </summary>
            private async Task<RefreshTokensResponse> GetTokens(string accessToken, string refreshToken, CancellationToken cancellationToken)
            {
                try
                {
                    var tokenRequestBody = new RefreshTokensRequest()
                    {
                        AccessToken = accessToken,
                        RefreshToken = refreshToken
                    };
                    // Built by hand and sent with base.SendAsync so the refresh call bypasses
                    // HandleResponse. A 401 from the refresh endpoint therefore cannot trigger
                    // another refresh.
                    var tokenRequestMessage = new HttpRequestMessage(HttpMethod.Post, _urlService.RefreshTokensUrl);
                    tokenRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(tokenRequestBody), Encoding.UTF8, "application/json");
                    // The expired access token also goes in the Bearer header, besides the body.
                    tokenRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                    HttpResponseMessage tokenResponseMessage;
                    using (tokenRequestMessage)
                    {
                        tokenResponseMessage = await base.SendAsync(tokenRequestMessage, cancellationToken);
                    }

                    string tokenResponseContent;
                    using (tokenResponseMessage)
                    {
                        // The body is read before the status check so that an error reply can be
                        // logged with its content.
                        tokenResponseContent = await tokenResponseMessage.Content.ReadAsStringAsync(cancellationToken);
                    }

                    if (!tokenResponseMessage.IsSuccessStatusCode)
                    {
                        _logger.LogTrace($"Get tokens failed with http message: {tokenResponseMessage.StatusCode} {tokenResponseContent}");
                        return null;
                    }

                    // The body is parsed with JsonConvert.DefaultSettings as set in the
                    // WebApiService constructor. A blank body gives null, which the caller treats
                    // as a refused refresh.
                    var tokensResponse = JsonConvert.DeserializeObject<RefreshTokensResponse>(tokenResponseContent);
                    return tokensResponse;
                }
                catch (Exception e)
                {
                    // Every failure, cancellation included, is logged and passed on, so the caller
                    // keeps the old tokens instead of treating it as a refused refresh.
                    _logger.LogTrace($"Get tokens failed with exception: {e.Message}");
                    throw;
                }
            }

            /// <summary>
            /// Copies the method, URI, version, options, headers and content into a new message.
            /// The original has already been sent and cannot be sent again.
            /// </summary>
            private static async Task<HttpRequestMessage> CloneHttpRequestMessageAsync(HttpRequestMessage request)
            {
                var clone = new HttpRequestMessage(request.Method, request.RequestUri);

                // Copy the request's content (via a MemoryStream) into the cloned object
                var ms = new MemoryStream();
                if (request.Content != null)
                {
                    // The content is copied into memory, so the clone holds its own buffered copy.
                    // Rewinding to 0 below lets StreamContent read it from the start.
                    await request.Content.CopyToAsync(ms).ConfigureAwait(false);
                    ms.Position = 0;
                    clone.Content = new StreamContent(ms);

                    // Copy the content headers
                    foreach (var h in request.Content.Headers)
                        clone.Content.Headers.Add(h.Key, h.Value);
                }

                // Both the protocol version and the options are copied, so the retry uses the same
                // HTTP version and the same per-request options as the first send.
                clone.Version = request.Version;

                foreach (KeyValuePair<string, object> option in request.Options)
                    clone.Options.Set(new HttpRequestOptionsKey<object>(option.Key), option.Value);

                // TryAddWithoutValidation keeps every header value as is, including the new
                // Authorization header set just before cloning.
                foreach (KeyValuePair<string, IEnumerable<string>> header in request.Headers)
                    clone.Headers.TryAddWithoutValidation(header.Key, header.Value);

                return clone;
            }
        }
        /// <summary>
        /// Placeholder result type for calls whose reply is ignored. A blank success body yields
        /// default, which is null, and a non-blank one deserializes into this empty class.
        /// </summary>
        private class VoidResponse {}
        /// <summary>
        /// Picks the token a request runs under: the caller's token when one is given, otherwise a
        /// token that cancels itself after the timeout. ExternalToken is kept separately so
        /// GetResponse can tell a caller's cancellation from a timeout.
        /// </summary>
        private class RequestCancellation : IDisposable
        {
            private readonly CancellationTokenSource _timeoutSource;
            public CancellationToken Token { get; }
            public CancellationToken? ExternalToken { get; }
            public CancellationToken? TimeoutToken { get; }

            public RequestCancellation(TimeSpan timeout, CancellationToken? cancellationToken)
            {
                ExternalToken = cancellationToken;
                // A caller's token replaces the timeout entirely. For example, GetHunts called
                // with a token has no 30 second limit, because _client.Timeout is infinite.
                if (cancellationToken != null)
                {
                    _timeoutSource = null;
                    TimeoutToken = null;

                    Token = cancellationToken.Value;

                    return;
                }

                // The timer starts here, so the timeout also covers reading the response body in
                // GetResponse, which happens inside the using scope.
                _timeoutSource = new CancellationTokenSource(timeout);
                TimeoutToken = _timeoutSource.Token;

                Token = _timeoutSource.Token;
            }

            /// <summary>
            /// Only the owned timeout source is disposed. A caller's token is left alone.
            /// </summary>
            public void Dispose()
            {
                _timeoutSource?.Dispose();
            }
        }

        /// <summary>
        /// Default limit for InvokeApiMethod calls when neither a timeout nor a token is passed.
        /// BookHunt overrides it with 60 seconds.
        /// </summary>
        public static readonly TimeSpan ApiRequestTimeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Limit for UploadFile and UploadFiles, which never accept a caller token.
        /// </summary>
        public static readonly TimeSpan FileUploadTimeout = TimeSpan.FromSeconds(300);
        private readonly HttpClient _client;
        private readonly RefreshTokenHttpClientHandler _clientHandler;
        private readonly Uri _authCookieUri;
        /// <summary>
        /// Holds the auth cookie for _authCookieUri. Login and ExternalLogin read the cookie from
        /// here, and SetAuthCookie writes it back.
        /// </summary>
        private readonly CookieContainer _cookies;
        /// <summary>
        /// A plain client without the refresh handler, cookies or app headers. It keeps
        /// HttpClient's default 100 second timeout, and DownloadFile is its only user.
        /// </summary>
        private readonly HttpClient _filesClient;
        private const string AuthCookieName = ".AspNet.ApplicationCookie";
        private const int FileStreamBuffer = 4096;
        
        private readonly IUrlService _urlService;
        private readonly IConfigurationService _configurationService;
        private readonly ILogger _logger;
        /// <summary>
        /// Backing field for CurrentRequestsCount, raised and lowered by RiseRequestStarted and
        /// RiseRequestFinished.
        /// </summary>
        private int _currentRequestsCount;
       
        private readonly object _recreateClientLocker = new();

        public WebApiService(
            IUrlService urlService,
            IConfigurationService configurationService,
            ILogger<WebApiService> logger)
        {
            _urlService = urlService;
            _configurationService = configurationService;
            _logger = logger;

            // The home URL is the cookie domain used when reading and writing the auth cookie.
            _authCookieUri = new Uri(_urlService.HomeUrl);
            _cookies = new CookieContainer();

            _clientHandler = new RefreshTokenHttpClientHandler(_urlService, _logger);
            // The same container is shared with the handler, so cookies the server sets on login
            // are visible to SetAuthCookie and to later requests.
            _clientHandler.CookieContainer = _cookies;
            _clientHandler.TokensRefreshed += RiseTokensRefreshed;
            _clientHandler.TokensRefreshFailed += RiseTokensRefreshFailed;
            // All API calls and uploads go through this client, so each of them gets the cookies,
            // the Bearer header and 401 refresh.
            _client = new HttpClient(_clientHandler);
            // A buffered response longer than 6,000,000 bytes makes the send fail with
            // HttpRequestException, which GetResponse turns into a ConnectionException.
            _client.MaxResponseContentBufferSize = 6_000_000;
            // The client-wide timeout is switched off because each call brings its own limit
            // through RequestCancellation.
            _client.Timeout = Timeout.InfiniteTimeSpan;
            // Sent on every _client request. The whole value is lowercased, so the prefix and the
            // platform name reach the server in lower case.
            _client.DefaultRequestHeaders.Add("SELRERIX-Agent", $"app-{configurationService.PlatformType}".ToLower());
            // Version and build joined by a dot. For example, version 2.3 with build 41 sends
            // 2.3.41.
            _client.DefaultRequestHeaders.Add("SELRERIX-MobileAppVersion", $"{configurationService.AppVersion}.{configurationService.AppBuild}");

            _filesClient = new HttpClient();

            // This replaces the process-wide Newtonsoft default, so every JsonConvert call without
            // explicit settings picks up JsonEnumFlagConverter, including those in the handler.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Converters = { new JsonEnumFlagConverter() },
            };
        }

        /// <summary>
        /// Number of requests started and not yet finished. The setter clamps at zero, so finishing
        /// with the count at 0 stores 0 rather than -1.
        /// </summary>
        public int CurrentRequestsCount
        {
            get => _currentRequestsCount;
            private set => Interlocked.Exchange(ref _currentRequestsCount, value > 0 ? value : 0);
        }

        public event EventHandler RequestStarted;
        public event EventHandler RequestFinished;

        public event EventHandler<JwtTokens> TokensRefreshed;
        public event EventHandler TokensRefreshFailed;

        /// <summary>
        /// Returns the auth cookie value next to the parsed reply. The cookie value is null when
        /// the server set no cookie named AuthCookieName.
        /// </summary>
        public async Task<Tuple<string, LoginResponse>> Login(
            string userName, string password, string secret, bool useRefreshToken)
        {
            // Newtonsoft keeps these property names as JSON keys, so the server receives login,
            // password, secretNumber and useRefreshToken exactly as spelled here.
            var request = new
            {
                login = userName,
                password,
                secretNumber = secret,
                useRefreshToken = useRefreshToken
            };
            var loginResponse = await InvokeApiMethod<LoginResponse>(HttpMethod.Post, _urlService.LoginUrl, request);

            // The cookie is read after the call completes, so it holds whatever the login response
            // set in _cookies.
            var authCookie = _cookies.GetCookies(_authCookieUri)?[AuthCookieName]?.Value;
            return Tuple.Create(authCookie, loginResponse);
        }

        public async Task<Tuple<string, LoginResponse>> ExternalLogin(ExternalLoginRequest request)
        {
            var loginResponse =
                await InvokeApiMethod<LoginResponse>(HttpMethod.Post, _urlService.ExternalLoginUrl, request);

            var authCookie = _cookies.GetCookies(_authCookieUri)?[AuthCookieName]?.Value;
            return Tuple.Create(authCookie, loginResponse);
        }

        public Task SecretLogin(SendLoginSecretRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.SecretLoginUrl, request);
        }

        public Task<RefreshTokensResponse> RefreshTokens(RefreshTokensRequest request)
        {
            return InvokeApiMethod<RefreshTokensResponse>(HttpMethod.Post, _urlService.RefreshTokensUrl, request);
        }

        public Task RevokeRefreshToken(RevokeRefreshTokenRequest request)
        {
            // A DELETE carries no body in InvokeApiMethod, so the request data has to travel in
            // the URL built from it.
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.RevokeRefreshTokenUrl(request));
        }

        public Task Logout()
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.LogoutUrl);
        }

        /// <summary>
        /// An existing cookie gets the given value even when that value is blank. A new cookie is
        /// added only for a non-blank value, so a blank value with no cookie present changes
        /// nothing.
        /// </summary>
        public void SetAuthCookie(string authCookieValue)
        {
            var currentCookie = _cookies.GetCookies(_authCookieUri)?[AuthCookieName];
            var hasNewCookie = !string.IsNullOrWhiteSpace(authCookieValue);

            if (currentCookie != null)
                currentCookie.Value = authCookieValue;
            else if (hasNewCookie)
                _cookies.Add(_authCookieUri, new Cookie(AuthCookieName, authCookieValue));
        }

        /// <summary>
        /// Sets or clears the default Bearer header and hands the pair to the refresh handler.
        /// Passing null, or a pair with an empty access token, removes the header.
        /// </summary>
        public void SetJwtToken(JwtTokens tokens)
        {
            _client.DefaultRequestHeaders.Authorization = tokens?.IsAccessTokenEmpty == false
                ? new AuthenticationHeaderValue("Bearer", tokens.AccessToken)
                : null;
            // The handler gets the pair even when the header was cleared. Its own IsRefreshable
            // check decides whether a 401 can still trigger a refresh.
            _clientHandler.Tokens = tokens;
        }
        
        public Task<GetAccountResponse> GetAccount()
        {
            return InvokeApiMethod<GetAccountResponse>(HttpMethod.Get, _urlService.AccountUrl);
        }

        public Task DeleteAccount(DeleteAccountRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.DeleteAccountUrl(request));
        }

        public Task<GetNotificationsResponse> GetAccountNotifications(GetNotificationsRequest request)
        {
            return InvokeApiMethod<GetNotificationsResponse>(
                HttpMethod.Get, _urlService.AccountNotificationsUrl(request));
        }

        public Task<GetPersonalInfoResponse> GetHunterPersonalInfo(GetPersonalInfoRequest request)
        {
            return InvokeApiMethod<GetPersonalInfoResponse>(HttpMethod.Get, _urlService.HunterProfileUrl);
        }

        public Task UpdateHunterPersonalInfo(UpdatePersonalInfoRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.HunterProfileUrl, request);
        }

        public Task<UploadFileResponse> UploadHunterPhoto(UploadFileRequest request)
        {
            return UploadFile(_urlService.HunterPhotoUrl, request);
        }

        public Task<GetPersonalInfoV2Response> GetOutfitterPersonalInfo(GetPersonalInfoV2Request request)
        {
            return InvokeApiMethod<GetPersonalInfoV2Response>(HttpMethod.Get, _urlService.OutfitterProfileUrl);
        }

        public Task UpdateOutfitterPersonalInfo(UpdatePersonalInfoV2Request request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.OutfitterProfileUrl, request);
        }

        public Task<UploadFileResponse> UploadOutfitterPhoto(UploadFileRequest request)
        {
            return UploadFile(_urlService.OutfitterPhotoUrl, request);
        }
        public Task<GetNotificationPreferencesResponse> GetOutfitterNotificationPreferences(GetNotificationPreferencesRequest request)
        {
            return InvokeApiMethod<GetNotificationPreferencesResponse>(HttpMethod.Get, _urlService.OutfitterNotificationPreferencesUrl);

        }

        public Task UpdateOutfitterNotificationPreferences(UpdateNotificationPreferencesRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.OutfitterNotificationPreferencesUrl, request);
        }


        public Task<HunterRegistrationResponse> RegisterHunter(HunterRegistrationRequest request)
        {
            return InvokeApiMethod<HunterRegistrationResponse>(HttpMethod.Post, _urlService.RegisterHunterUrl, request);
        }

        public Task CreateHunter(CreateHunterRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.CreateHunterUrl, request);
        }

        public Task RegisterOutfitter(NewOutfitterRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.RegisterOutfitterUrl, request);
        }
        
        public Task ConfirmEmail(ConfirmEmailRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.ConfirmEmailUrl, request);
        }

        public Task InitChangeEmail(SendChangeEmailTokenRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.AccountEmailUrl, request);
        }

        public Task ConfirmChangeEmail(ChangeEmailRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.AccountEmailUrl, request);
        }

        public Task InitResetPassword(InitResetPasswordRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.AccountResetPasswordUrl, request);
        }

        public Task<ValidatePasswordResetPinResponse> ConfirmResetPassword(ValidatePasswordResetPinRequest request)
        {
            return InvokeApiMethod<ValidatePasswordResetPinResponse>(HttpMethod.Put, _urlService.AccountResetPasswordUrl, request);
        }

        public Task ResetPassword(ResetPasswordRequest request)
        {
            // PATCH has no shorthand on HttpClient, so InvokeApiMethod sends it through its own
            // branch with a hand-built message.
            return InvokeApiMethod<VoidResponse>(new HttpMethod("PATCH"), _urlService.AccountResetPasswordUrl, request);
        }

        public Task ChangePassword(ChangePasswordRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.AccountPasswordUrl, request);
        }

        public Task SetPassword(SetPasswordRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.AccountPasswordUrl, request);
        }

        public Task<IList<Chat>> GetChats()
        {
            return InvokeApiMethod<IList<Chat>>(HttpMethod.Get, _urlService.ChatsUrl);
        }

        public Task<Chat> GetChat(int id)
        {
            return InvokeApiMethod<Chat>(HttpMethod.Get, _urlService.ChatUrl(id));
        }

        public Task<FindChatResponse> FindOutfitterChat(FindChatRequest request)
        {
            return InvokeApiMethod<FindChatResponse>(HttpMethod.Get, _urlService.FindChatOutfitter(request));
        }

        public Task<FindChatResponse> FindHunterChat(FindChatRequest request)
        {
            return InvokeApiMethod<FindChatResponse>(HttpMethod.Get, _urlService.FindChatHunter(request));
        }

        public Task<ChatMessage> SendMessage(int id, ChatNewMessage message)
        {
            return InvokeApiMethod<ChatMessage>(HttpMethod.Post, _urlService.ChatUrl(id), message);
        }

        public Task MarkChatAsViewed(int id)
        {
            // With no request object, this PUT goes out with an empty body labelled
            // application/json.
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.ChatUrl(id));
        }

        public Task<Stream> DownloadChatFile(string fileUrl)
        {
            // The URL is used as given and fetched with _filesClient, so this service's Bearer
            // header and cookies are not sent with it.
            return DownloadFile(fileUrl);
        }

        public Task<FileUploadResult[]> UploadChatFiles(params Tuple<string, Stream>[] files)
        {
            return UploadFiles(_urlService.ChatFilesUrl, files);
        }

        public Task<Chat> AskOutfitter(Question question)
        {
            return InvokeApiMethod<Chat>(HttpMethod.Post, _urlService.ChatAskOutfitter, question);
        }

        public Task<Chat> AskHunter(Question question)
        {
            return InvokeApiMethod<Chat>(HttpMethod.Post, _urlService.ChatAskHunter, question);
        }

        public Task<GetChatsWithLeadsResponse> GetChatsWithLeads(GetChatsWithLeadsRequest request)
        {
            return InvokeApiMethod<GetChatsWithLeadsResponse>(
                HttpMethod.Get, _urlService.ChatsWithLeadsUrl(request));
        }

        public Task ReportChatLeads(ReportChatLeadsRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.ReportChatLeadsUrl, request);
        }

        public Task<string> RegisterNotificationDevice(RegistrationRequest request)
        {
            // The reply is parsed as JSON, so the server must return a JSON string literal. A
            // blank body gives null.
            return InvokeApiMethod<string>(HttpMethod.Post, _urlService.RegisterNotificationDeviceUrl, request);
        }

        public Task UnregisterNotificationDevice(string registrationId)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.UnregisterNotificationDeviceUrl(registrationId));
        }

        public Task<GetSearchDictionariesResponse> GetSearchDictionaries()
        {
            return InvokeApiMethod<GetSearchDictionariesResponse>(HttpMethod.Get, _urlService.DictionariesUrl);
        }

        /// <summary>
        /// Passing a token drops the 30 second timeout. Cancelling that token, even after the reply
        /// arrives, makes the call fail with a Cancelled ConnectionException.
        /// </summary>
        public Task<HuntsListPage> GetHunts(HuntSearchFilter filter, int offset, int count, SortCategory sort, CancellationToken? cancellationToken = null)
        {
            return InvokeApiMethod<HuntsListPage>(HttpMethod.Get,
                _urlService.HuntsUrl(filter, offset, count, sort),
                cancellationToken: cancellationToken);
        }

        public Task<IList<HuntMapMarker>> GetMapHunts(HuntSearchFilter filter, CancellationToken? cancellationToken = null)
        {
            return InvokeApiMethod<IList<HuntMapMarker>>(HttpMethod.Get, _urlService.HuntsMapUrl(filter), cancellationToken: cancellationToken);
        }

        public Task<HuntDetails> GetHuntDetails(int huntId, HuntSearchFilter filter)
        {
            return InvokeApiMethod<HuntDetails>(HttpMethod.Get, _urlService.HuntDetailsUrl(huntId, filter));
        }

        public Task<IList<string>> GetHuntPhotos(int huntId)
        {
            return InvokeApiMethod<IList<string>>(HttpMethod.Get, _urlService.HuntPhotosUrl(huntId));
        }

        public Task<IList<Review>> GetHuntReviews(int huntId)
        {
            return InvokeApiMethod<IList<Review>>(HttpMethod.Get, _urlService.HuntReviewsUrl(huntId));
        }

        public Task<HuntPrice> GetPrice(BookingParameters bookingParameters, CancellationToken? cancellationToken = null)
        {
            return InvokeApiMethod<HuntPrice>(HttpMethod.Get, _urlService.HuntPriceUrl(bookingParameters), cancellationToken: cancellationToken);
        }

        public Task<CalculateHuntPriceResponse> GetHuntPrice(int huntId, CalculateHuntPriceRequest request)
        {
            return InvokeApiMethod<CalculateHuntPriceResponse>(HttpMethod.Post, _urlService.HuntPriceUrl(huntId), request);
        }

        public Task<GetVouchersResponse> GetHunterVouchers(GetVouchersRequest request)
        {
            return InvokeApiMethod<GetVouchersResponse>(HttpMethod.Get, _urlService.HunterVouchersUrl);
        }

        public Task<GetApplicableCouponsResponse> GetApplicableCoupons(GetApplicableCouponsRequest request)
        {
            return InvokeApiMethod<GetApplicableCouponsResponse>(HttpMethod.Get, _urlService.ApplicableCouponsUrl(request));
        }
        
        public Task CombineGiftCards(CombineGiftCardsRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.CombineGiftCardsUrl, request);
        }

        public Task<IList<HuntSearchResult>> GetFavoriteHunts()
        {
            return InvokeApiMethod<IList<HuntSearchResult>>(HttpMethod.Get, _urlService.FavoriteHuntsUrl);
        }

        public Task<IsFavoriteResponse> GetHuntIsFavorite(int huntId)
        {
            return InvokeApiMethod<IsFavoriteResponse>(HttpMethod.Get, _urlService.FavoriteHuntUrl(huntId));
        }

        public Task AddHuntToFavorites(AddTourToFavoritesRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.FavoriteHuntsUrl, request);
        }

        public Task RemoveHuntsFromFavorites(DeleteTourFromFavoritesRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.FavoriteHuntsDeleteUrl(request));
        }
        
        public Task<GetTestimonialsResponse> GetTestimonials(GetTestimonialsRequest request)
        {
            return InvokeApiMethod<GetTestimonialsResponse>(HttpMethod.Get, _urlService.TestimonialsUrl);
        }

        public Task<CreateBookingResponse> BookHunt(CreateBookingRequest bookingRequest)
        {
            // Booking gets 60 seconds, double the default ApiRequestTimeout.
            return InvokeApiMethod<CreateBookingResponse>(HttpMethod.Post, _urlService.HuntBookingUrl, bookingRequest,
               TimeSpan.FromSeconds(60));
        }

        public Task<CreateTransactionResponse> CreateBookingTransaction(string bookingId, CreateTransactionRequest request)
        {
            return InvokeApiMethod<CreateTransactionResponse>(HttpMethod.Post, _urlService.HunterBookingTransactionUrl(bookingId), request);
        }

        public Task CompleteBookingTransaction(string bookingId, string transactionId, CompleteTransactionRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.CompleteBookingTransactionUrl(bookingId, transactionId), request);
        }

        public Task<GetHuntBookDetailsResponse> GetBookHuntDetails(GetHuntBookDetailsRequest request)
        {
            return InvokeApiMethod<GetHuntBookDetailsResponse>(HttpMethod.Get, _urlService.HuntBookDetailsUrl(request));
        }

        public Task<BookingReceipt> GetBookingReceipt(string bookingId)
        {
            return InvokeApiMethod<BookingReceipt>(HttpMethod.Get, _urlService.BookingReceiptUrl(bookingId));
        }

        public Task<Commands.Bookings.Hunter.GetBookingsResponse> GetHunterBookings(Commands.Bookings.Hunter.GetBookingsRequest request)
        {
            return InvokeApiMethod<Commands.Bookings.Hunter.GetBookingsResponse>(
                HttpMethod.Get, _urlService.HunterBookingsUrl(request));
        }

        public Task<Commands.Bookings.Hunter.GetBookingDetailsResponse> GetHunterBookingDetails(
            string bookingId, GetBookingDetailsRequest request)
        {
            return InvokeApiMethod<Commands.Bookings.Hunter.GetBookingDetailsResponse>(
                HttpMethod.Get, _urlService.HunterBookingUrl(bookingId, request));
        }

        public Task CancelHunterBooking(string bookingId, Commands.Bookings.Hunter.CancelBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.HunterCancelBookingUrl(bookingId), request);
        }

        public Task MoveHunterBooking(string bookingId, Commands.Bookings.Hunter.MoveBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.HunterMoveBookingUrl(bookingId), request);
        }

        public Task ConfirmMoveHunterBooking(string bookingId, Commands.Bookings.Hunter.ConfirmBookingMovementRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.HunterConfirmMoveBookingUrl(bookingId), request);
        }

        public Task DeclineMoveHunterBooking(string bookingId, Commands.Bookings.Hunter.DeclineBookingMovementRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.HunterDeclineMoveBookingUrl(bookingId), request);
        }

        public Task<Commands.Bookings.Outfitter.GetBookingsResponse> GetOutfitterBookings(Commands.Bookings.Outfitter.GetBookingsRequest request)
        {
            return InvokeApiMethod<Commands.Bookings.Outfitter.GetBookingsResponse>(
                HttpMethod.Get, _urlService.OutfitterBookingsUrl(request));
        }

        public Task<Commands.Bookings.Outfitter.GetBookingDetailsResponse> GetOutfitterBookingDetails(string bookingId)
        {
            return InvokeApiMethod<Commands.Bookings.Outfitter.GetBookingDetailsResponse>(
                HttpMethod.Get, _urlService.OutfitterBookingUrl(bookingId));
        }

        public Task ConfirmOutfitterBooking(string bookingId, ConfirmBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterConfirmBookingUrl(bookingId), request);
        }

        public Task DeclineOutfitterBooking(string bookingId, DeclineBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterDeclineBookingUrl(bookingId), request);
        }

        public Task CancelOutfitterBooking(string bookingId, Commands.Bookings.Outfitter.CancelBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterCancelBookingUrl(bookingId), request);
        }

        public Task MoveOutfitterBooking(string bookingId, Commands.Bookings.Outfitter.MoveBookingRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterMoveBookingUrl(bookingId), request);
        }

        public Task UpdateOutfitterBookingEvent(string bookingId, UpdateBookingEventRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.OutfitterBookingEventUrl(bookingId), request);
        }

        public Task ConfirmMoveOutfitterBooking(string bookingId, Commands.Bookings.Outfitter.ConfirmBookingMovementRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterConfirmMoveBookingUrl(bookingId), request);
        }

        public Task DeclineMoveOutfitterBooking(string bookingId, Commands.Bookings.Outfitter.DeclineBookingMovementRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterDeclineMoveBookingUrl(bookingId), request);
        }

        public Task<GetOutstandingBalanceResponse> GetOutfitterOutstandingBalance(GetOutstandingBalanceRequest request)
        {
            return InvokeApiMethod<GetOutstandingBalanceResponse>(
                HttpMethod.Get, _urlService.OutfitterOutstandingBalanceUrl(request));
        }

        public Task<GetTerritoriesResponse> GetOutfitterTerritories(GetTerritoriesRequest request)
        {

            return InvokeApiMethod<GetTerritoriesResponse>(
                HttpMethod.Get, _urlService.OutfitterTerritoriesUrl(request));
        }

        public Task<GetHuntsResponse> GetOutfitterHunts(GetHuntsRequest request)
        {
         
            return InvokeApiMethod<GetHuntsResponse>(
                HttpMethod.Get, _urlService.OutfitterHuntsUrl(request));
        }

        public Task<GetOutfitterResponse> GetOutfitter(int outfitterId, GetOutfitterRequest request)
        {
          
            return InvokeApiMethod<GetOutfitterResponse>(
                HttpMethod.Get, _urlService.OutfitterUrl(outfitterId, request));
        }

        public Task<GetOutfitterRatingResponse> GetOutfitterRating(int outfitterId, GetOutfitterRatingRequest request)
        {
          
            return InvokeApiMethod<GetOutfitterRatingResponse>(
                HttpMethod.Get, _urlService.OutfitterRatingUrl(outfitterId));
        }

        public Task<GetReviewsResponse> GetReviews(GetReviewsRequest request)
        {
            return InvokeApiMethod<GetReviewsResponse>(HttpMethod.Get, _urlService.ReviewsUrl(request));
        }

        public Task CheckOutfitterCalendar(CheckCalendarRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterCalendarCheckUrl, request);
        }

        public Task<GetEventsResponse> GetOutfitterCalendarEvents(GetEventsRequest request, CancellationToken? token=null)
        {
            return InvokeApiMethod<GetEventsResponse>(
                HttpMethod.Get, _urlService.OutfitterCalendarEventsUrl(request), cancellationToken: token);
        }

        public Task<GetEventResponse> GetOutfitterCalendarEvent(int eventId)
        {
            return InvokeApiMethod<GetEventResponse>(HttpMethod.Get, _urlService.OutfitterCalendarEventUrl(eventId));
        }

        public Task CreateOutfitterCalendarEvent(CreateEventRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.OutfitterCalendarEventsUrl(), request);
        }

        public Task UpdateOutfitterCalendarEvent(int eventId, UpdateEventRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.OutfitterCalendarEventUrl(eventId), request);
        }

        public Task DeleteOutfitterCalendarEvent(int eventId)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.OutfitterCalendarEventUrl(eventId));
        }

        public Task<GetSubscriptionsResponse> GetHunterSubscriptions(GetSubscriptionsRequest request)
        {
            return InvokeApiMethod<GetSubscriptionsResponse>(
                HttpMethod.Get, _urlService.HunterSubscriptionsUrl(request));
        }

        public Task<GetSubscriptionResponse> GetHunterSubscription(int subscriptionId, GetSubscriptionRequest request)
        {
            return InvokeApiMethod<GetSubscriptionResponse>(
                HttpMethod.Get, _urlService.HunterSubscriptionUrl(subscriptionId));
        }

        public Task CreateHunterSubscription(CreateSubscriptionRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Post, _urlService.HunterSubscriptionsUrl(null), request);
        }

        public Task UpdateHunterSubscription(int subscriptionId, UpdateSubscriptionRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Put, _urlService.HunterSubscriptionUrl(subscriptionId), request);
        }

        public Task DeleteHunterSubscription(int subscriptionId, DeleteSubscriptionRequest request)
        {
            return InvokeApiMethod<VoidResponse>(HttpMethod.Delete, _urlService.HunterSubscriptionUrl(subscriptionId));
        }

        public Task<GetSearchFilterDetailsResponse> GetSearchFilterDetails(GetSearchFilterDetailsRequest request)
        {
            return InvokeApiMethod<GetSearchFilterDetailsResponse>(
                HttpMethod.Get, _urlService.SearchFilterUrl(request));
        }

        public Task<GetMobileAppReviewResponse> GetAppReview(MobileAppType deviceType, string deviceId)
        {
            return InvokeApiMethod<GetMobileAppReviewResponse>(
                HttpMethod.Get, _urlService.AppReview(deviceType, deviceId));
        }

        public Task SaveAppReview(MobileAppType deviceType, string deviceId, SaveMobileAppReviewRequest request)
        {
            return InvokeApiMethod<VoidResponse>(
                HttpMethod.Post, _urlService.AppReview(deviceType, deviceId), request);
        }

        public Task<CheckMobileAppVersionResponse> CheckAppVersion(CheckMobileAppVersionRequest request)
        {
            return InvokeApiMethod<CheckMobileAppVersionResponse>(
                HttpMethod.Get, _urlService.AppVersion);
        }

        public Task<GetFriendInvitationDetailsResponse> GetFriendInvitation(GetFriendInvitationDetailsRequest request)
        {
            return InvokeApiMethod<GetFriendInvitationDetailsResponse>(
                HttpMethod.Get, _urlService.FriendInvitationUrl);
        }
        
        public Task<StartStripeTransactionResponse> StartStripeTransaction(StartStripeTransactionRequest request)
        {
            return InvokeApiMethod<StartStripeTransactionResponse>(HttpMethod.Post, _urlService.StripeStartTransactionUrl, request);
        }

        public Task<ProcessTransactionResponse> ProcessTransaction(ProcessTransactionRequest request)
        {
            return InvokeApiMethod<ProcessTransactionResponse>(HttpMethod.Put, _urlService.ProcessTransactionUrl, request);
        }

        public Task<GetAvailablePaymentMethodsResponse> GetAvailablePaymentMethods(GetAvailablePaymentMethodsRequest request)
        {
            return InvokeApiMethod<GetAvailablePaymentMethodsResponse>(HttpMethod.Post, _urlService.AvailablePaymentMethodsUrl, request);
        }

        public Task<GetStripeFeesResponse> GetStripeFees(GetStripeFeesRequest request)
        {
            return InvokeApiMethod<GetStripeFeesResponse>(HttpMethod.Get, _urlService.StripeFeesUrl);
        }

        public Task<Stream> GetPaymentsPdf(GetPaymentsPdfRequest request)
        {
            // Fetched through _filesClient like chat files, without this service's Bearer header
            // or cookies.
            return DownloadFile(_urlService.PaymentsPdfUrl(request));
        }

        public Task<CreateInvoiceResponse> CreateInvoice(CreateInvoiceRequest request)
        {
            return InvokeApiMethod<CreateInvoiceResponse>(HttpMethod.Post, _urlService.CreateInvoiceUrl, request);
        }

        public Task<GetVideosResponse> GetVideos(GetVideosRequest request)
        {
            return InvokeApiMethod<GetVideosResponse>(HttpMethod.Get, _urlService.VideosUrl(request));
        }

        /// <summary>
        /// Common path for JSON calls. The send task is started here and passed unawaited to
        /// GetResponse, whose try block catches its failures and whose finally lowers the request
        /// count raised just below. GET and DELETE ignore the request object.
        /// </summary>
        private async Task<TResponse> InvokeApiMethod<TResponse>(
            HttpMethod method,
            string url,
            object request = null,
            TimeSpan? requestTimeout = null,
            CancellationToken? cancellationToken = null)
        {
            RiseRequestStarted();

            _logger.LogTrace($"Invoking api method: [{method}] {url}");

            // Disposed when this method returns. The return await calls below make that happen
            // only after GetResponse has finished.
            using var requestCancellation = new RequestCancellation(
                requestTimeout ?? ApiRequestTimeout, cancellationToken);
            if (method == HttpMethod.Get)
                return await GetResponse<TResponse>(_client.GetAsync(url, requestCancellation.Token), requestCancellation);
            if (method == HttpMethod.Delete)
                return await GetResponse<TResponse>(_client.DeleteAsync(url, requestCancellation.Token), requestCancellation);

            // A null request becomes an empty string, so POST, PUT and PATCH always carry a
            // content object, even with no data.
            var requestJson = request != null ? JsonConvert.SerializeObject(request) : string.Empty;
            using var requestContent = new StringContent(requestJson, Encoding.UTF8, "application/json");
            if (method == HttpMethod.Post)
                return await GetResponse<TResponse>(_client.PostAsync(url, requestContent, requestCancellation.Token), requestCancellation);
            if (method == HttpMethod.Put)
                return await GetResponse<TResponse>(_client.PutAsync(url, requestContent, requestCancellation.Token), requestCancellation);
            // PATCH is matched on the method name "PATCH", the same string ResetPassword builds.
            if (method.Method == "PATCH")
            {
                // The message is disposed after the awaited response, together with the content it
                // owns.
                using var requestMessage = new HttpRequestMessage(method, url) { Content = requestContent };
                return await GetResponse<TResponse>(_client.SendAsync(requestMessage, requestCancellation.Token), requestCancellation);
            }
        
            // Any other verb, such as HEAD, ends here with InvalidOperationException before
            // anything is sent.
            throw new InvalidOperationException($"Unsupported HttpMethod: {method}");
        }

#pragma warning disable CA2000

        /// <summary>
        /// Returns the response body as a stream that the caller must dispose. The response message
        /// itself is left undisposed here.
        /// </summary>
        private async Task<Stream> DownloadFile(string url)
        {
            RiseRequestStarted();

            _logger.LogTrace($"Invoking api method: [GET file] {url}");

            try
            {
                // The default completion option buffers the whole body before returning, so the
                // stream below reads from memory. _filesClient's own timeout applies, since no
                // token is passed.
                var response = await _filesClient.GetAsync(url);
                // A non-success status throws DomainViolationException with the status code.
                // Neither catch below handles it, so it reaches the caller unchanged.
                if (!response.IsSuccessStatusCode)
                    throw new DomainViolationException("Web request execution failed!", $"Status code {response.StatusCode}");

                return await response.Content.ReadAsStreamAsync();
            }
            catch (HttpRequestException httpException)
            {
                _logger.LogDebug(httpException, "GetResponse error by http exception");
                throw new ConnectionException("Web request execution failed!", httpException);
            }
            catch (OperationCanceledException timeoutException)
            {
                _logger.LogDebug(timeoutException, "GetResponse error by timeout");
                throw new ConnectionException("Web request execution failed!", timeoutException);
            }
            finally
            {
                // The count drops as soon as the stream is handed out, not when the caller
                // finishes reading it.
                RiseRequestFinished();
            }
        }

        /// <summary>
        /// Posts the given streams as one multipart request through _client, under the 300 second
        /// upload limit. Disposing the content when the method ends also disposes every stream
        /// passed in, so the caller gives up ownership.
        /// </summary>
        private async Task<FileUploadResult[]> UploadFiles(string url, params Tuple<string, Stream>[] files)
        {
            RiseRequestStarted();

            _logger.LogTrace($"Invoking api method: [POST file] {url}");

            // Tick-based, so the multipart boundary differs from call to call.
            var boundary = $"-----SelrerixFile-{DateTime.Now.Ticks}";

            using var requestCancellation = new RequestCancellation(FileUploadTimeout, null);
            using var content = new MultipartFormDataContent(boundary);
            // Parts are named by position, so the first tuple becomes file0 and the second file1,
            // each carrying its tuple's first item as the file name. An empty array posts a
            // multipart body with no parts.
            for (int i = 0; i < files.Length; i++)
                content.Add(new StreamContent(files[i].Item2), $"file{i}", files[i].Item1);

            // Returns one FileUploadResult per element of the JSON array the server sends back.
            return await GetResponse<FileUploadResult[]>(
                _client.PostAsync(url, content, requestCancellation.Token), requestCancellation);
        }

        /// <summary>
        /// Single-file version of UploadFiles. The file goes out as a part named "file" read in
        /// 4096 byte chunks, and request.FileStream is disposed together with the content when the
        /// method ends.
        /// </summary>
        private async Task<UploadFileResponse> UploadFile(string url, UploadFileRequest request)
        {
            RiseRequestStarted();

            _logger.LogTrace($"Invoking api method: [POST file] {url}");

            var boundary = $"-----SelrerixFile-{DateTime.Now.Ticks}";
            using var requestCancellation = new RequestCancellation(FileUploadTimeout, null);
            using var content = new MultipartFormDataContent(boundary);
            content.Add(new StreamContent(request.FileStream, FileStreamBuffer), "file", request.FileName);

            return await GetResponse<UploadFileResponse>(
                _client.PostAsync(url, content, requestCancellation.Token), requestCancellation);
        }

#pragma warning restore CA2000

        /// <summary>
        /// Turns a send task into a typed result or an app exception. A success reply is
        /// deserialized. An error reply becomes RemoteException, a transport failure becomes
        /// ConnectionException, and cancellation becomes ConnectionException marked Cancelled only
        /// when the caller's token fired. RiseRequestFinished always runs at the end.
        /// </summary>
        private async Task<TResponse> GetResponse<TResponse>(
            Task<HttpResponseMessage> responseTask, RequestCancellation requestCancellation)
        {
            try
            {
                // Awaiting inside the try lets send failures, 401 retries included, reach the
                // catches below.
                using var responseMessage = await responseTask;

                // The body is read in full before any status check, so error replies can be logged
                // and parsed.
                var responseContent = await responseMessage.Content.ReadAsStringAsync();

                // A reply that arrives after the caller cancelled is thrown away. The
                // OperationCanceledException raised here is caught below and reported as
                // Cancelled.
                if (requestCancellation.ExternalToken.HasValue &&
                    requestCancellation.ExternalToken.Value.IsCancellationRequested)
                {
                    throw new OperationCanceledException(requestCancellation.ExternalToken.Value);
                }

                LogResponse(responseMessage, responseContent);

                if (responseMessage.IsSuccessStatusCode)
                {
                    // A blank success body yields default, which is null for reference types such
                    // as VoidResponse. A body that fails to parse raises Newtonsoft's
                    // JsonException, which none of the catches below handle.
                    return string.IsNullOrWhiteSpace(responseContent)
                        ? default(TResponse)
                        : JsonConvert.DeserializeObject<TResponse>(responseContent);
                }

                LogRemoteProblem(responseMessage, responseContent);

                // A null result means the body could not be read as the error format expected for
                // this URL. The fallback below is then used.
                var remoteException = TryParseRemoteException(responseMessage, responseContent);
                if (remoteException != null)
                {
                    // Each readable error line becomes one RemoteError description under the
                    // parsed message.
                    throw new RemoteException(remoteException.Item1, remoteException.Item2.
                        Select(x => new RemoteError { Description = x }).ToArray());
                }

                // Fallback for unparsed errors. It keeps the raw body and the numeric status, for
                // example 500, plus a sentence-cased copy of the body made by Humanizer.
                throw new RemoteException("Error occurred while executing web request.",
                    responseContent, (int)responseMessage.StatusCode,
                    responseContent.Humanize(LetterCasing.Sentence));
            }
            catch (HttpRequestException httpException)
            {
                _logger.LogDebug(httpException, "GetResponse error by http exception");
                throw new ConnectionException("Web request execution failed!", httpException);
            }
            catch (OperationCanceledException timeoutException)
            {
                // The caller's token is checked first, because when it is given there is no
                // timeout token and only it can explain a cancellation.
                if (requestCancellation.ExternalToken.HasValue &&
                    requestCancellation.ExternalToken.Value.IsCancellationRequested)
                {
                    _logger.LogDebug(timeoutException, "GetResponse error by cancellation");
                    throw new ConnectionException("Web request execution failed!",
                        timeoutException, ConnectionExceptionType.Cancelled);
                }

                // Anything else cancelled, normally the RequestCancellation timer, is reported as
                // a plain ConnectionException without the Cancelled type.
                _logger.LogDebug(timeoutException, "GetResponse error by timeout");
                throw new ConnectionException("Web request execution failed!", timeoutException);
            }
            finally
            {
                // Pairs with the RiseRequestStarted call made by InvokeApiMethod, UploadFile or
                // UploadFiles before this method ran.
                RiseRequestFinished();
            }
        }

        /// <summary>
        /// Logs only the method, the URL and the body length in characters, never the body.
        /// </summary>
        private void LogResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            var message = $"Web response arrived. " +
                          $"Request: [{responseMessage.RequestMessage.Method}] {responseMessage.RequestMessage.RequestUri.AbsoluteUri}. " +
                          $"Response length: {responseContent?.Length ?? 0}";
            _logger.LogTrace(message);
        }

        /// <summary>
        /// Logged as a warning with the full body and status, ahead of the parse in
        /// TryParseRemoteException.
        /// </summary>
        private void LogRemoteProblem(HttpResponseMessage responseMessage, string responseContent)
        {
            var message = $"Web request failed. " +
                          $"Url: {responseMessage.RequestMessage.RequestUri.AbsoluteUri}. " +
                          $"Code: {responseMessage.StatusCode}. " +
                          $"Response: {responseContent}";
            _logger.LogWarning(message);
        }

        /// <summary>
        /// Picks the error format by URL. Addresses under Api2RootUrl are read as
        /// ValidationProblemDetails, all others as RemoteExceptionInfo. It returns a message with
        /// its error lines, or null when the body does not parse.
        /// </summary>
        private Tuple<string, string[]> TryParseRemoteException(HttpResponseMessage responseMessage, string content)
        {
            var uri = responseMessage.RequestMessage.RequestUri.AbsoluteUri;
            // The prefix match ignores case, so an upper-case or lower-case host or path under
            // Api2RootUrl still counts as the new API.
            var apiV2 = uri.StartsWith(_urlService.Api2RootUrl, StringComparison.InvariantCultureIgnoreCase);
            if (apiV2)
            {
                var exception = TryParseRemoteExceptionNew(content);
                if (exception == null) return null;
                // Title is preferred over Detail as the message. Without ReadableErrors, the
                // single error line is Detail or else Title. For example, a body with only title
                // "Validation failed" gives that text as both message and error.
                return Tuple.Create(exception.Title ?? exception.Detail,
                    exception.ReadableErrors ?? new[] { exception.Detail ?? exception.Title });
            }

            // A JSON body lacking the expected fields still deserializes, so a tuple with null
            // parts comes back rather than the fallback message.
            var exceptionOld = TryParseRemoteExceptionOld(content);
            if (exceptionOld == null) return null;
            return Tuple.Create(exceptionOld.Message, exceptionOld.Errors);
        }

        /// <summary>
        /// Any parse failure, such as an HTML error page, is swallowed and returned as null so the
        /// caller can fall back.
        /// </summary>
        private RemoteExceptionInfo TryParseRemoteExceptionOld(string content)
        {
            try { return JsonConvert.DeserializeObject<RemoteExceptionInfo>(content); }
            catch { return null; }
        }
        /// <summary>
        /// Same swallow-and-return-null rule as the old format, applied to the problem-details
        /// shape.
        /// </summary>
        private ValidationProblemDetails TryParseRemoteExceptionNew(string content)
        {
            try { return JsonConvert.DeserializeObject<ValidationProblemDetails>(content); }
            catch { return null; }
        }

        /// <summary>
        /// The count is raised before the event, so RequestStarted handlers already see the new
        /// request counted.
        /// </summary>
        private void RiseRequestStarted()
        {
            ++CurrentRequestsCount;
            RequestStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The count is lowered before the event, so RequestFinished handlers see the request
        /// already gone.
        /// </summary>
        private void RiseRequestFinished()
        {
            --CurrentRequestsCount;
            RequestFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The handler's events are forwarded with the handler as sender, not this service.
        /// </summary>
        private void RiseTokensRefreshed(object sender, JwtTokens e)
        {
            TokensRefreshed?.Invoke(sender, e);
        }

        private void RiseTokensRefreshFailed(object sender, EventArgs e)
        {
            TokensRefreshFailed?.Invoke(sender, e);
        }
    }
}
