/*
 * Builds the item list and starting position for a media gallery from gallery items, image URLs or
 * media view models. Every constructor ends with a non-negative StartIndex: a start item that is
 * not found gives IndexOf's -1, which is clamped to 0, and a null list gives 0.
 */
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.Models;

public class MediaGalleryViewRequest
{
	private MediaGalleryViewRequest()
	{
	}

	public MediaGalleryViewRequest(IList<MediaGalleryItem> mediaItems, int startIndex)
	{
		MediaItems = mediaItems;
		// Negative indexes become 0; an index past the end is kept as given.
		StartIndex = startIndex >= 0 ? startIndex : 0;
	}

	public MediaGalleryViewRequest(IList<MediaGalleryItem> mediaItems, MediaGalleryItem startItem)
		: this(mediaItems, mediaItems?.IndexOf(startItem) ?? 0)
	{
	}

    public MediaGalleryViewRequest(IList<string> imageUrls, int startIndex)
        : this(imageUrls?.Select(x => new MediaGalleryItem(x)).ToList(), startIndex)
    {
    }

    /// <summary>
    /// Example: URLs [a, b, c] with start b give StartIndex 1; a missing URL gives -1, which the
    /// chained constructor clamps to 0.
    /// </summary>
    public MediaGalleryViewRequest(IList<string> imageUrls, string startImageUrl)
		: this(imageUrls, imageUrls?.IndexOf(startImageUrl) ?? 0)
	{
	}
     
    public MediaGalleryViewRequest(IList<MediaItemViewModel> mediaItems, MediaItemViewModel startItem)
    {
      // ToList runs the conversion at once, so an unsupported view model type throws here, during
      // construction.
      MediaItems = mediaItems?
            .Select(viewModel =>
            {
                if (viewModel is ImageItemViewModel imageViewModel)
					return new MediaGalleryItem(imageViewModel.ImageUrl);

                if (viewModel is VideoItemViewModel videoViewModel)
					return new MediaGalleryItem(videoViewModel.Video, videoViewModel.Settings);

                throw new NotSupportedException($"Media type is not supported {viewModel.GetType()}");
            })
            .ToList();

        // The index comes from the view model list; Select keeps order, so it lines up with
        // MediaItems.
        StartIndex = mediaItems?.IndexOf(startItem) ?? 0;
        if (StartIndex < 0)
	        StartIndex = 0;
    }
	public IList<MediaGalleryItem> MediaItems { get; set; }

	public int StartIndex { get; set; }
}
