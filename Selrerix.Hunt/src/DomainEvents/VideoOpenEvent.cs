/*
 * Messenger message carrying the VideoDto to open and the name of the view to show first, both
 * stored as given.
 */
using Selrerix.Hunt.Dto.Videos;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VideoOpenEvent : MvxMessage
    {
        public VideoOpenEvent(object sender, VideoDto video, string initialViewName) : base(sender)
        {
            Video = video;
            InitialViewName = initialViewName;
        }

        public VideoDto Video { get; }
        public string InitialViewName { get; }
    }
}
