/*
 * Messenger message carrying the watched-video entries as a string array; the array reference is
 * stored, not copied.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VideoWathcedStateUpdatedEvent : MvxMessage
    {
        public VideoWathcedStateUpdatedEvent(object sender, string[] watchedVideos) 
            : base(sender)
        {
            WatchedVideos = watchedVideos;
        }

        public string[] WatchedVideos { get; }
    }
}
