/*
 * Base for HTTP API clients. Subclasses supply the HttpClient and call InvokeApiMethod, which
 * serialises the request as JSON, sends it by verb, and maps the response to a typed result or to
 * an app exception. RiseRequestStarted raises the in-flight count before sending, and
 * GetResponse's finally lowers it via RiseRequestFinished. Cancellation uses either the caller's
 * token or a per-request timeout, never both; GetResponse checks which one fired to choose between
 * TimeoutException and OperationCanceledException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Infrastructure;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;


namespace Selrerix.Mobile.Services
{
    public abstract class WebApiServiceBase : IWebApiServiceBase
    {
        private readonly ILogger _logger;

        /// <summary>
        /// The non-standard status 452 is turned into IncompatibleApiVersionException in
        /// HandleResponse.
        /// </summary>
        public const HttpStatusCode ApiVersionIncompatibilityHttpStatusCode = (HttpStatusCode) 452;

        public const string HttpMethodPatch = "PATCH";

        private int _currentRequestsCount;

        protected readonly TimeSpan DefaultApiRequestTimeout = TimeSpan.FromSeconds(30);
        protected readonly TimeSpan DefaultFileUploadTimeout = TimeSpan.FromSeconds(300);

        protected abstract HttpClient Client { get; }

        public WebApiServiceBase(ILogger logger)
        {
            _logger = logger;

            ApiRequestTimeout = DefaultApiRequestTimeout;
            FileUploadTimeout = DefaultFileUploadTimeout;
        }

        public int CurrentRequestsCount
        {
            get => _currentRequestsCount;
            // Interlocked.Exchange makes the store atomic, and negative values are clamped to 0,
            // so an extra finish cannot push the count below zero.
            private set => Interlocked.Exchange(ref _currentRequestsCount, value > 0 ? value : 0);
        }

        public event EventHandler RequestStarted;

        public event EventHandler RequestFinished;

        protected TimeSpan ApiRequestTimeout { get; set; }

        protected TimeSpan FileUploadTimeout { get; set; }

        protected virtual async Task InvokeApiMethod(HttpMethod method, string url, object request = null,
            TimeSpan? requestTimeout = null, CancellationToken? cancellationToken = null)
        {
            // Routes through the generic overload with string, so the body is read as raw text and
            // discarded. Error statuses still throw.
            await InvokeApiMethod<string>(method, url, request, requestTimeout, cancellationToken);
        }

        protected virtual async Task<TResponse> InvokeApiMethod<TResponse>(HttpMethod method, string url,
            object request = null, TimeSpan? requestTimeout = null, CancellationToken? cancellationToken = null)
        {
            RiseRequestStarted();

            _logger.LogTrace($"Invoking api method: [{method}] {url}");


            // A caller token replaces the timeout entirely, so requestTimeout is ignored whenever
            // cancellationToken is given. The token source is disposed only after the response has
            // been handled.
            using (var requestCancellation = new RequestCancellation(requestTimeout ?? ApiRequestTimeout, cancellationToken))
            {
                // GET sends no body, so the request object is not used.
                if (method == HttpMethod.Get)
                    return await GetResponse<TResponse>(Client.GetAsync(url, requestCancellation.Token), requestCancellation);

                // A null request is sent as an empty body with a JSON content type, not as the
                // text "null".
                var requestJson = request != null ? JsonConvert.SerializeObject(request) : string.Empty;

                using (var requestContent = new StringContent(requestJson, Encoding.UTF8, "application/json"))
                {
                    if (method == HttpMethod.Post)
                        return await GetResponse<TResponse>(
                            Client.PostAsync(url, requestContent,
                                requestCancellation.Token), requestCancellation);

                    if (method == HttpMethod.Put)
                        return await GetResponse<TResponse>(
                            Client.PutAsync(url, requestContent,
                                requestCancellation.Token), requestCancellation);

                    // DeleteAsync takes no content, so the request serialised above is not sent
                    // for DELETE.
                    if (method == HttpMethod.Delete)
                        return await GetResponse<TResponse>(
                            Client.DeleteAsync(url, requestCancellation.Token), requestCancellation);

                    // HttpClient has no PATCH shortcut, so the message is built by hand. Disposing
                    // it also disposes requestContent.
                    if (method.Method == HttpMethodPatch)
                        using (var requestMessage = new HttpRequestMessage(method, url) { Content = requestContent })
                        {
                            return await GetResponse<TResponse>(
                                Client.SendAsync(requestMessage, requestCancellation.Token), requestCancellation);
                        }
                }
                // Reached for any other verb, such as HEAD or OPTIONS.
                throw new InvalidOperationException($"Unsupported HttpMethod: {method}");
            }
        }

        /// <summary>
        /// Awaits the send and turns transport failures into NoNetworkException with a user-facing
        /// message. The finally block fires RequestFinished once per call, whether the send
        /// succeeds or throws.
        /// </summary>
        protected virtual async Task<HttpResponseMessage> GetResponse(Task<HttpResponseMessage> responseTask, RequestCancellation requestCancellation)
        {
            try
            {
                var responseMessage = await responseTask;

                return responseMessage;
            }
            catch (WebException ex)
            {
                var errorMessage = "Unable to connect to the Server." +
                                   "\nIf problem persists, please contact application support.";
                throw new NoNetworkException(errorMessage, ex);
            }
            catch (HttpRequestException ex)
            {
                var errorMessage = "Unable to connect to the Server." +
                                   "\nIf problem persists, please contact application support.";
                throw new NoNetworkException(errorMessage, ex);
            }
            catch (OperationCanceledException ex)
            {
                // A cancellation that the caller did not request must come from the timeout
                // source, or from HttpClient's own Timeout, which also surfaces as
                // TaskCanceledException. Either case is reported as TimeoutException.
                if (requestCancellation.ExternalToken == null || !requestCancellation.ExternalToken.Value.IsCancellationRequested)
                    throw new TimeoutException("Request timeout! The server is taking too long to respond.", ex);

                // Here Token is the caller's own token, so the rethrown OperationCanceledException
                // carries that token.
                requestCancellation.Token.ThrowIfCancellationRequested();
                throw;
            }
            catch (AggregateException aggregateException)
            {
                const string errorMessage = "Unable to connect to the Server.\n" +
                                            "If problem persists, please contact application support.";

                // Only the first inner WebException or HttpRequestException is wrapped. If there
                // is none, the AggregateException is rethrown unchanged.
                foreach (var innerException in aggregateException.InnerExceptions)
                {
                    if (!(innerException is WebException) && !(innerException is HttpRequestException)) continue;

                    throw new NoNetworkException(errorMessage, innerException);
                }

                throw;
            }
            finally
            {
                RiseRequestFinished();
            }
        }

        protected virtual async Task<TResponse> GetResponse<TResponse>(Task<HttpResponseMessage> responseTask, RequestCancellation requestCancellation)
        {
            // The response message is disposed once HandleResponse has read and converted its
            // body.
            using (var responseMessage = await GetResponse(responseTask, requestCancellation))
            {
                return await HandleResponse<TResponse>(responseMessage);
            }
        }

        protected virtual async Task<TResponse> HandleResponse<TResponse>(HttpResponseMessage responseMessage)
        {
            // The body is read as text whatever the status, so success parsing and error mapping
            // both work from the same string.
            var responseContent = await responseMessage.Content.ReadAsStringAsync();

            if (responseMessage.IsSuccessStatusCode)
            {
                // For string, the raw body is returned as is, even when empty. Other types get
                // default for an empty body, for example null for a class or 0 for int.
                if (typeof(TResponse) == typeof(string))
                    return (TResponse)Convert.ChangeType(responseContent, typeof(TResponse));

                if (string.IsNullOrEmpty(responseContent)) return default(TResponse);

                return JsonConvert.DeserializeObject<TResponse>(responseContent);
            }


            // Error bodies are expected to be RemoteExceptionInfo JSON. An empty body deserialises
            // to null, and the mapped exception is then raised without the remote details.
            if (responseMessage.StatusCode == HttpStatusCode.BadRequest)
            {
                // A body that is not JSON, such as an HTML error page, makes DeserializeObject
                // throw JsonReaderException before any of these mappings run.
                var remoteExceptionInfo =
                    JsonConvert.DeserializeObject<RemoteExceptionInfo>(responseContent);
                if (remoteExceptionInfo == null)
                    throw new DomainViolationException(responseMessage.ReasonPhrase, new string[0]);
                throw new DomainViolationException(remoteExceptionInfo.Message, remoteExceptionInfo.Errors);
            }

            if (responseMessage.StatusCode == HttpStatusCode.NotFound)
            {
                var remoteExceptionInfo =
                    JsonConvert.DeserializeObject<RemoteExceptionInfo>(responseContent);
                // The message is reused as the single error entry. With a null info, both are null
                // and the array holds one null element.
                throw new DomainViolationException(remoteExceptionInfo?.Message, new[] { remoteExceptionInfo?.Message });
            }

            if (responseMessage.StatusCode == HttpStatusCode.Unauthorized)
            {
                var remoteExceptionInfo =
                    JsonConvert.DeserializeObject<RemoteExceptionInfo>(responseContent);
                throw new UnauthorizedException(remoteExceptionInfo?.Message);
            }

            if (responseMessage.StatusCode == HttpStatusCode.InternalServerError)
            {
                var remoteExceptionInfo =
                    JsonConvert.DeserializeObject<RemoteExceptionInfo>(responseContent);
                if (remoteExceptionInfo == null)
                    throw new RemoteServerException(responseMessage.StatusCode);
                throw new RemoteServerException(responseMessage.StatusCode, remoteExceptionInfo);
            }

            if (responseMessage.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // A 503 is mapped without reading the body.
                throw new RemoteServerException(responseMessage.StatusCode);
            }

            if (responseMessage.StatusCode == ApiVersionIncompatibilityHttpStatusCode)
            {
                throw new IncompatibleApiVersionException();
            }

            // Any other failing status, such as 403 or 409, is logged with its body at warning
            // level. Callers only get a generic InvalidOperationException, so the body is visible
            // only in the logs.
            _logger.LogWarning($"Remote call failed. Status code: {responseMessage.StatusCode}. Response content: {responseContent}");

            throw new InvalidOperationException("Remote call failed. See application output for details.");
        }

        protected void RiseRequestStarted()
        {
            // Called once at the start of each InvokeApiMethod<TResponse> call. Handlers run
            // synchronously on the calling thread, before the request is sent.
            CurrentRequestsCount++;

            RequestStarted?.Invoke(this, EventArgs.Empty);
        }

        protected void RiseRequestFinished()
        {
            CurrentRequestsCount--;

            RequestFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Chooses one token per request: the caller's token when one is given, otherwise one from
        /// a CancellationTokenSource that cancels itself after the timeout. ExternalToken stays
        /// set, so GetResponse can tell which source caused a cancellation.
        /// </summary>
        protected class RequestCancellation : IDisposable
        {
            private readonly CancellationTokenSource _timeoutSource;

            public CancellationToken Token { get; }

            public CancellationToken? ExternalToken { get; }

            public CancellationToken? TimeoutToken { get; }

            public RequestCancellation(TimeSpan timeout, CancellationToken? cancellationToken)
            {
                ExternalToken = cancellationToken;

                if (cancellationToken.HasValue)
                {
                    _timeoutSource = null;
                    TimeoutToken = null;
                    Token = cancellationToken.Value;
                    return;
                }

                // The countdown starts at construction, so any time spent before the send is
                // awaited also counts toward the timeout.
                _timeoutSource = new CancellationTokenSource(timeout);
                TimeoutToken = _timeoutSource.Token;
                Token = _timeoutSource.Token;
            }

            public void Dispose()
            {
                // Only the self-created timeout source is disposed. A caller's token is left
                // alone, because its source belongs to the caller.
                _timeoutSource?.Dispose();
            }
        }
    }
}
