/*
 * Declares paged video retrieval by filter, plus watched-state tracking: marking by videoId and
 * querying by sourceId.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.Services
{
    public interface IVideosService
    {
        Task<GetVideosResponse> GetVideos(int pageIndex, int pageSize, VideoSearchFilter filter);

        void MarkVideoAsWatched(string videoId);

        bool IsVideoWatched(string sourceId);
    }
}
