/*
 * Messenger message pairing a VideoDto with a VideoPlaybackEventType, so one message type can
 * report different playback changes for a video.
 */
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VideoPlaybackEvent : MvxMessage
    {
        public VideoPlaybackEvent(object sender, VideoDto video, VideoPlaybackEventType playbackEventType) : 
            base(sender)
        {
            Video = video;
            PlaybackEventType = playbackEventType;
        }

        public VideoDto Video { get; }
        public VideoPlaybackEventType PlaybackEventType { get; }
    }
}
