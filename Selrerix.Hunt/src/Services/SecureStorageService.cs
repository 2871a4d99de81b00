/*
 * Exposes the shared secure storage base under this app's ISecureStorageService interface, adding
 * only the typed logger it passes to the base.
 */
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;

namespace Selrerix.Hunt.Services
{
    public class SecureStorageService : SecureStorageServiceBase, ISecureStorageService
    {
        public SecureStorageService(ILogger<SecureStorageService> logger)
            : base(logger)
        {
        }
    }
}
