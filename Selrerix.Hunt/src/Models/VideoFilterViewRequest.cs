/*
 * Passes a video search filter and its total result count to the video filter view.
 */
namespace Selrerix.Hunt.Models
{
	public class VideoFilterViewRequest
	{
		public VideoSearchFilter Filter { get; set; }
		public int TotalCount { get; set; }

		public VideoFilterViewRequest()
		{
		}

		public VideoFilterViewRequest(VideoSearchFilter filter, int totalCount)
		{
			Filter = filter;
			TotalCount = totalCount;
		}
	}
}
