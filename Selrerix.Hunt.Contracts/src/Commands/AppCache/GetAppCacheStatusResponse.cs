/*
 * Reports, as a single flag, whether the app cache needs validation.
 */
namespace Selrerix.Hunt.Commands.AppCache
{
    public class GetAppCacheStatusResponse : ISelrerixResponse
    {
        public bool CacheNeedsValidation { get; set; }
    }
}
