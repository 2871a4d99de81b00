/*
 * One gallery entry, either an image URL or a video with optional playback settings; each
 * constructor sets only its own fields and leaves the rest null.
 */
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Models;

public class MediaGalleryItem
{
	public MediaGalleryItem()
	{
	}

	public MediaGalleryItem(string imageUrl)
    {
	    ImageUrl = imageUrl;
    }

	public MediaGalleryItem(VideoDto video)
	{
		Video = video;
	}

	public MediaGalleryItem(VideoDto video, VideoItemSettings videoSettings)
		: this(video)
	{
		VideoSettings = videoSettings;
	}

	public string ImageUrl { get; set; }

	public VideoDto Video { get; set; }
	
	public VideoItemSettings VideoSettings { get; set; }
}
