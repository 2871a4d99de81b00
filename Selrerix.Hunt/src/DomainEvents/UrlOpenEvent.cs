/*
 * Messenger message carrying the Uri to open, stored as given.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class UrlOpenEvent : MvxMessage
    {
        public UrlOpenEvent(object sender, Uri uri) : base(sender)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
    }
}
