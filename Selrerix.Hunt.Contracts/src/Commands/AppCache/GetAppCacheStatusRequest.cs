/*
 * Status query with no parameters, answered by GetAppCacheStatusResponse.
 */
namespace Selrerix.Hunt.Commands.AppCache
{
    public class GetAppCacheStatusRequest : ISelrerixRequest<GetAppCacheStatusResponse>
    {
    }
}
