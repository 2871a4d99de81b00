/*
 * Forms the common base for every row in the chat message list: the constructor copies sender
 * name, avatar and send time from the ChatMessage, builds an Info line, and sets the direction by
 * comparing the sender with the chat's current participant. Values are fixed at construction, and
 * the Chat and ChatMessage are kept so handlers such as attachment preview can reach them.
 */
using System;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public abstract class ChatMessageItemViewModel : ItemViewModel
    {
        private DateTime _sentDate;
        private bool _showDate;
        private string _senderName;
        private string _senderAvatar;
        private string _info;
        private ChatMessageDirection _direction;
        
        public ChatMessageItemViewModel(Chat chat, ChatMessage message, bool showDate)
        {
            SentDate = message.SendTime;
            ShowDate = showDate;
            SenderName = message.Sender.Name;
            SenderAvatar = message.Sender.PhotoUrl;
            // Sender name plus the local short time, whose format depends on the current culture;
            // a sender named Guide at 09:30 local time gives "Guide 9:30 AM" under an en-US
            // culture.
            Info = message.Sender.Name + " " + message.SendTime.ToLocalTime().ToShortTimeString();
            // Sender and CurrentParticipant must be non-null; matching ids mark the message
            // Outcome, any other sender Income.
            Direction = chat.CurrentParticipant.Id == message.Sender.Id ? ChatMessageDirection.Outcome : ChatMessageDirection.Income;
            
            Chat = chat;
            Message = message;
        }

        public DateTime SentDate
        {
            get => _sentDate;
            private set => SetProperty(ref _sentDate, value);
        }

        public bool ShowDate
        {
            get => _showDate;
            private set => SetProperty(ref _showDate, value);
        }

        public string SenderName
        {
            get => _senderName;
            private set => SetProperty(ref _senderName, value);
        }

        public string SenderAvatar
        {
            get => _senderAvatar;
            private set => SetProperty(ref _senderAvatar, value);
        }

        public string Info
        {
            get => _info;
            private set => SetProperty(ref _info, value);
        }

        public ChatMessageDirection Direction
        {
            get => _direction;
            private set => SetProperty(ref _direction, value);
        }
        
        internal Chat Chat { get; private set; }

        internal ChatMessage Message { get; private set; }
    }
}
