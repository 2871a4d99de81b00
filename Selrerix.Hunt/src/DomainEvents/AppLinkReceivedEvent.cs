/*
 * Messenger message holding the AppLinkData given by the sender; UrlData is set once in the
 * constructor and never changed.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class AppLinkReceivedEvent : MvxMessage
    {
        public AppLinkReceivedEvent(object sender, AppLinkData urlData)
            : base(sender)
        {
            UrlData = urlData;
        }

        public AppLinkData UrlData { get; }
    }
}
