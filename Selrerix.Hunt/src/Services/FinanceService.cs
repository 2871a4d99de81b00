/*
 * Starts Stripe payment transactions on the server, processes them, and keeps each transaction's
 * last known state and processing count in an in-memory concurrent cache. Every processing call
 * goes through ProcessTransactionInternal, which runs inside the shared locker, updates the cache
 * and publishes PaymentTransactionProcessedEvent on success. Processing has three triggers. Direct
 * calls and StripePaymentCompleted app links force it. Reactivation from memory or disk retries
 * cached NotPaid entries without force, so those retries respect the execution cap. The same
 * service also lists payment methods, creates invoices and downloads a payments PDF into the
 * storage cache folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Selrerix.Finance;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Infrastructure;
using Microsoft.Extensions.Logging;
using MvvmCross.Core;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace Selrerix.Hunt.Services
{
    public class FinanceService : IFinanceService
    {
        /// <summary>
        /// A transaction that is still NotPaid after this many stored processing results is no
        /// longer retried on reactivation; forced calls ignore this cap.
        /// </summary>
        private const int MaxProcessTransactionExecutionCount = 3;

        private readonly IWebApiService _webApiService;
        private readonly IUrlService _urlService;
        private readonly IConfigurationService _configurationService;
        private readonly IMvxMessenger _messenger;
        private readonly IMvxLifetime _lifetime;
        private readonly ILogger _logger;
        private readonly MvxSubscriptionToken _appLinkReceivedEventToken;
        /// <summary>
        /// Keyed by transaction id and held only in this instance's memory. StartStripeTransaction
        /// and each successful process result write to it, and OnLifetimeChanged reads it to choose
        /// retries.
        /// </summary>
        private readonly ConcurrentDictionary<string, ProcessTransactionState> _transactionsCache = new ConcurrentDictionary<string, ProcessTransactionState>();
        /// <summary>
        /// This one instance is shared by every caller, and each processing call runs its whole
        /// check, request and cache update through LockAsync on it.
        /// </summary>
        private readonly SemaphoreLocker _processTransactionLocker = new SemaphoreLocker();

        public FinanceService(
            IWebApiService webApiService,
            IUrlService urlService,
            IConfigurationService configurationService,
            IMvxMessenger messenger,
            IMvxLifetime lifetime,
            ILogger<BookingsService> logger)
        {
            _webApiService = webApiService;
            _urlService = urlService;
            _configurationService = configurationService;
            _messenger = messenger;
            _lifetime = lifetime;
            _logger = logger;

            // The token is stored in a field so the weak messenger subscription stays active for
            // as long as the service holds it.
            _lifetime.LifetimeChanged += OnLifetimeChanged;
            _appLinkReceivedEventToken = _messenger.SubscribeOnMainThread<AppLinkReceivedEvent>(OnAppLinkReceived, MvxReference.Weak, null, false);
        }

        /// <summary>
        /// A successful start seeds the cache for the returned id. Connection and cancellation
        /// failures propagate without a log entry, and any other exception is logged with the
        /// serialized request. Every exception is rethrown unchanged.
        /// </summary>
        public async Task<StartStripeTransactionResponse> StartStripeTransaction(IEnumerable<string> paymentIds, string invoiceId, StripeTransactionSource source, PaymentMethod paymentMethod)
        {
            // A null paymentIds stays null in the request rather than becoming an empty list.
            var request = new StartStripeTransactionRequest
            {
                PaymentIds = paymentIds?.ToList(),
                InvoiceId = invoiceId,
                PaymentMethod = paymentMethod,
                ReturnUrl = BuildStripeReturnUrl(source)
            };

            try
            {
                StartStripeTransactionResponse response = await _webApiService.StartStripeTransaction(request);
                // Seeds the entry as NotPaid with zero executions so a resume before any process
                // call still retries it. TryAdd keeps an existing entry if the server repeats an
                // id.
                _transactionsCache.TryAdd(response.TransactionId, new ProcessTransactionState(TransactionState.NotPaid, 0));
                return response;
            }
            catch (Exception ex)
            {
                if (!(ex is ConnectionException) && !(ex is OperationCanceledException))
                {
                    _logger.LogError(ex, "Error on start Stripe payment transaction. " +
                        $"Request: {JsonConvert.SerializeObject(request)}, Error: {ex.Message}");
                }

                throw;
            }
        }

        /// <summary>
        /// Always forced, so an explicit call reaches the server even when the cache says Paid or
        /// the cap has been reached.
        /// </summary>
        public async Task ProcessTransaction(string transactionId)
        {
            await ProcessTransactionInternal(transactionId, true);
        }

        public async Task<GetAvailablePaymentMethodsResponse> GetAvailablePaymentMethods(IEnumerable<string> paymentIds, string invoiceId)
        {
            var request = new GetAvailablePaymentMethodsRequest
            {
                PaymentIds = paymentIds?.ToList(),
                InvoiceId = invoiceId
            };

            return await _webApiService.GetAvailablePaymentMethods(request);
        }

        /// <summary>
        /// Returns the path of the written file, or null after any download or write failure, which
        /// is logged instead of thrown. Callers must handle null.
        /// </summary>
        public async Task<string> GetPaymentsPdf(IEnumerable<string> paymentIds, string invoiceId)
        {
            var request = new GetPaymentsPdfRequest
            {
                PaymentIds = paymentIds?.ToList(),
                InvoiceId = invoiceId
            };

            // The file name is fixed, so each call overwrites the previous invoice.pdf in the
            // cache folder.
            string filePath = Path.Combine(_configurationService.StorageCacheFolderPath, "invoice.pdf");
            try
            {
                using (Stream downloadStream = await _webApiService.GetPaymentsPdf(request))
                using (FileStream fileStream = File.Create(filePath))
                {
                    await downloadStream.CopyToAsync(fileStream);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error on writing pdf file. Error: " + ex.Message);
                filePath = null;
            }

            return filePath;
        }

        public async Task<CreateInvoiceResponse> CreateInvoice(IEnumerable<string> paymentIds)
        {
            var request = new CreateInvoiceRequest
            {
                PaymentIds = paymentIds?.ToList()
            };

            return await _webApiService.CreateInvoice(request);
        }

        /// <summary>
        /// With force false the call is skipped once the cached state has left NotPaid or the
        /// execution count has reached the cap. Unknown ids are always processed.
        /// </summary>
        public async Task ProcessTransactionInternal(string transactionId, bool force)
        {
            await _processTransactionLocker.LockAsync(async () =>
            {
                // The skip applies only to a cached id when force is false. For example, NotPaid
                // with count 2 still calls the server, NotPaid with count 3 is skipped, and Paid
                // with count 1 is skipped.
                if (!force
                    && _transactionsCache.TryGetValue(transactionId, out ProcessTransactionState state)
                    && (state.State != TransactionState.NotPaid || state.ProcessExecutionCount >= MaxProcessTransactionExecutionCount))
                {
                    return;
                }

                var request = new ProcessTransactionRequest { TransactionId = transactionId };
                try
                {
                    // If this call throws, the cache is left unchanged, so the count does not grow
                    // and a later reactivation retries the id again.
                    ProcessTransactionResponse response = await _webApiService.ProcessTransaction(request);
                    // The first result for an id stores count 1; later results bump the count, so
                    // a transaction still NotPaid after three processings stops being retried on
                    // resume.
                    _transactionsCache.AddOrUpdate(
                        transactionId,
                        new ProcessTransactionState(response.State, 1),
                        (_, value) =>
                        {
                            // Mutates the stored instance in place and returns it, which is why
                            // ProcessTransactionState is a mutable class.
                            value.State = response.State;
                            value.ProcessExecutionCount += 1;
                            return value;
                        });

                    // Published only after a successful call and cache update, still inside the
                    // lock.
                    _messenger.Publish(new PaymentTransactionProcessedEvent(this, transactionId, response.State));
                }
                catch (Exception ex)
                {
                    if (!(ex is ConnectionException) && !(ex is OperationCanceledException))
                    {
                        _logger.LogError(ex, "Error on process payment transaction. " +
                            $"Request: {JsonConvert.SerializeObject(request)}, Error: {ex.Message}");
                    }

                    throw;
                }
            });
        }

        /// <summary>
        /// For source X, a home URL with any trailing slashes trimmed becomes
        /// "&lt;home&gt;/mobileStripe?source=X", using the enum member name as the value.
        /// </summary>
        private string BuildStripeReturnUrl(StripeTransactionSource source)
        {
            var builder = new StringBuilder();
            string homeUrl = _urlService.HomeUrl.TrimEnd('/');
            string query = "source=" + source.ToString();
            builder.Append(homeUrl).Append("/mobileStripe").Append("?").Append(query);
            return builder.ToString();
        }

        private void OnLifetimeChanged(object sender, MvxLifetimeEventArgs e)
        {
            // Activation from memory or from disk starts retries; every other lifetime event is
            // ignored.
            bool isActivated = e.LifetimeEvent == MvxLifetimeEvent.ActivatedFromMemory
                || e.LifetimeEvent == MvxLifetimeEvent.ActivatedFromDisk;
            if (!isActivated)
            {
                return;
            }

            // Copied to an array first so the cache can change while the retries are started.
            // Entries in any state other than NotPaid are skipped here, and the cap is checked
            // later inside the lock.
            KeyValuePair<string, ProcessTransactionState>[] pendingTransactions = _transactionsCache
                .Where(x => x.Value.State == TransactionState.NotPaid)
                .ToArray();

            foreach (KeyValuePair<string, ProcessTransactionState> transaction in pendingTransactions)
            {
                // Started without awaiting, one call per pending transaction, with force false.
                ProcessTransactionInternal(transaction.Key, false).Forget();
            }
        }

        private void OnAppLinkReceived(AppLinkReceivedEvent info)
        {
            if (info.UrlData.Type != AppLinkType.StripePaymentCompleted)
            {
                return;
            }

            // A link without a transactionId parameter is ignored. A present id is processed with
            // force, regardless of its cached state or count.
            if (info.UrlData.UrlParams.TryGetValue("transactionId", out string transactionId))
            {
                ProcessTransactionInternal(transactionId, true).Forget();
            }
        }

        /// <summary>
        /// Holds one transaction's last server state and how many successful process responses have
        /// been stored for it.
        /// </summary>
        private class ProcessTransactionState
        {
            public ProcessTransactionState(TransactionState state, int executionCount)
            {
                State = state;
                ProcessExecutionCount = executionCount;
            }

            public TransactionState State { get; set; }

            public int ProcessExecutionCount { get; set; }
        }
    }
}
