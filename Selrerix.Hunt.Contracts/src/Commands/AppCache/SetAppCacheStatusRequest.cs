/*
 * Sets the cache-needs-validation flag and is answered with VoidResponse.
 */
namespace Selrerix.Hunt.Commands.AppCache
{
    public class SetAppCacheStatusRequest : ISelrerixRequest<VoidResponse>
    {
        public bool CacheNeedsValidation { get; set; }
    }
}
