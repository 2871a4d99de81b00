/*
 * Messenger message carrying a VideoDto, a tag string and that tag's VideoTagType, all fixed at
 * construction.
 */
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VideoTagOpenEvent : MvxMessage
    {
        public VideoTagOpenEvent(object sender, VideoDto video, string tag, VideoTagType tagType)
            : base(sender)
        {
            Video = video;
            Tag = tag;
            TagType = tagType;
        }

        public VideoDto Video { get; }
        public string Tag { get; }
        public VideoTagType TagType { get; }
    }
}
