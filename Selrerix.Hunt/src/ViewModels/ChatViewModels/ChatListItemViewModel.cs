/*
 * Holds a snapshot of one chat for a chat list row: the constructor copies title, interlocutor,
 * last message text and time, and unread count from the Chat once, and the private setters mean
 * nothing updates them afterwards. A missing interlocutor or last message leaves the text values
 * null, and a missing last message gives DateTime.MinValue as its time.
 */
using System;
using Selrerix.Hunt.Models;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatListItemViewModel : ItemViewModel
    {
        private string _title;
        private string _interlocutorName;
        private string _interlocutorPhotoUrl;
        private string _lastMessageText;
        private DateTime _lastMessageSendTime;
        private int _newMessagesCount;
        
        public ChatListItemViewModel(Chat chat)
        {
            Title = chat.Title;
            InterlocutorName = chat.Interlocutor?.Name;
            InterlocutorPhotoUrl = chat.Interlocutor?.PhotoUrl;
            LastMessageText = chat.LastMessage?.Text;
            LastMessageSendTime = chat.LastMessage?.SendTime ?? DateTime.MinValue;
            NewMessagesCount = chat.NewMessagesCount;
            Chat = chat;
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string InterlocutorName
        {
            get => _interlocutorName;
            private set => SetProperty(ref _interlocutorName, value);
        }
        
        public string InterlocutorPhotoUrl
        {
            get => _interlocutorPhotoUrl;
            private set => SetProperty(ref _interlocutorPhotoUrl, value);
        }

        public string LastMessageText
        {
            get => _lastMessageText;
            private set => SetProperty(ref _lastMessageText, value);
        }

        public DateTime LastMessageSendTime
        {
            get => _lastMessageSendTime;
            private set => SetProperty(ref _lastMessageSendTime, value);
        }

        public int NewMessagesCount
        {
            get => _newMessagesCount;
            private set => SetProperty(ref _newMessagesCount, value);
        }

        internal Chat Chat { get; private set; }
        
        /// <summary>
        /// Filtering is delegated to the wrapped Chat rather than to the copied display values.
        /// </summary>
        internal bool MatchesFilter(string filter) => Chat.MatchesFilter(filter);
    }
}
