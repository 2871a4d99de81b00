/*
 * Requests an app cache update that ForceUpdate can optionally force.
 */
namespace Selrerix.Hunt.Commands.AppCache
{
    public class UpdateAppCacheRequest : ISelrerixRequest<VoidResponse>
    {
        public bool ForceUpdate { get; set; }
    }
}
