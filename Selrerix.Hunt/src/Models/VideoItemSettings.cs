/*
 * Playback settings for a video item; Default builds a new muted, autoplaying, repeating instance
 * on each read.
 */
using Selrerix.Hunt.Domain.Videos;

namespace Selrerix.Hunt.Models
{
	public class VideoItemSettings
	{
		public bool EnableSound { get; set; }

		public bool Autoplay { get; set; }

		public bool Repeat { get; set; }

		public static VideoItemSettings Default
		{
			get => new VideoItemSettings
			{
				EnableSound = false,
				Autoplay = true,
				Repeat = true
			};
		}
	}
}
