/*
 * Drives a single chat screen: it holds the current Chat, rebuilds the flat Messages list from it,
 * and sends text or file messages through IChatService. Chat comes from Prepare or a saved bundle,
 * is refreshed from cache in Initialize, and is forced from the server each time the view appears
 * or the app is activated while presented. A chat not yet created on the server is searched for
 * once through FindChat instead. Messenger events for chat data and incoming messages re-read the
 * cached chat, rebuild Messages and scroll when the last message changed, while appearing and
 * disappearing set and clear the service's CurrentChat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Mobile;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatDetailsViewModel : PageViewModel<ChatDetailsViewRequest>
    {
        /// <summary>
        /// Set once FindChat has run, even when it found nothing or threw, so later reloads of a
        /// new chat return the current Chat instead of searching and showing progress again.
        /// </summary>
        private bool _findChatCompleted;

        private readonly IChatService _chatService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Holding the tokens keeps both messenger subscriptions alive for the life of this view
        /// model; they are disposed only in ViewDestroy when the view is finishing.
        /// </summary>
        private readonly MvxSubscriptionToken _chatDataUpdatedEventToken;
        private readonly MvxSubscriptionToken _newChatMessageReceivedEventToken;

        private string _title;
        private string _message;
        private bool _messageSending;
        private bool _sendCommandEnabled;
        private bool _messagesEmpty;
        private string _messagesEmptyText;
        private MvxInteraction<int> _scrollInteraction;
        private MvxInteraction<bool> _keyboardInteraction;
        
        /// <summary>
        /// Flat list bound to the view: for each message one text item followed by one attachment
        /// item per file, in send-time order, replaced wholesale by UpdateMessages.
        /// </summary>
        public MvxObservableCollection<ChatMessageItemViewModel> Messages { get; } = new MvxObservableCollection<ChatMessageItemViewModel>();

        public ChatDetailsViewModel(
            IChatService chatService, 
            IMvxMessenger messenger)
        {
            _chatService = chatService;
            _messenger = messenger;

            ProcessNewChatDataCommand = CreateAsyncCommand(nameof(ProcessNewChatDataCommand), ProcessNewChatData, null, true);
            ProcessNewMessageCommand = CreateAsyncCommand<Chat>(nameof(ProcessNewMessageCommand), ProcessNewMessage, null, true);
            SendMessageCommand = CreateAsyncCommand(nameof(SendMessageCommand), SendMessage, null, false);
            SendFileCommand = CreateAsyncCommand(nameof(SendFileCommand), SendFile, null, false);
            PreviewAttachmentCommand = CreateAsyncCommand<ChatMessageAttachmentItemViewModel>(nameof(PreviewAttachmentCommand), PreviewAttachment, null, false);

            // Both handlers run on the main thread and go through the commands; data-update events
            // refresh whatever chat is shown, while message events are filtered by chat id in
            // ProcessNewMessage.
            _chatDataUpdatedEventToken = _messenger.SubscribeOnMainThread<ChatDataUpdatedEvent>(e => ProcessNewChatDataCommand.ExecuteAsync());
            _newChatMessageReceivedEventToken = _messenger.SubscribeOnMainThread<ChatMessageReceivedEvent>(e => ProcessNewMessageCommand.ExecuteAsync(e.Chat));
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string Message
        {
            get => _message;
            private set
            {
                SetProperty(ref _message, value);
                // Every change to Message or MessageSending recomputes SendCommandEnabled, so
                // sending is enabled only for non-empty text while no send is in progress.
                UpdateSendCommandState();
            }
        }

        public bool MessageSending
        {
            get => _messageSending;
            private set
            {
                SetProperty(ref _messageSending, value);
                UpdateSendCommandState();
            }
        }

        public bool SendCommandEnabled
        {
            get => _sendCommandEnabled;
            private set => SetProperty(ref _sendCommandEnabled, value);
        }

        public bool MessagesEmpty
        {
            get => _messagesEmpty;
            private set => SetProperty(ref _messagesEmpty, value);
        }

        public string MessagesEmptyText
        {
            get => _messagesEmptyText;
            private set => SetProperty(ref _messagesEmptyText, value);
        }

        public IMvxInteraction<int> ScrollInteraction
        {
            // Created lazily on first read; ScrollToBottom reads the field with ?., so no scroll
            // is raised until the view has read this property.
            get => _scrollInteraction ?? (_scrollInteraction = new MvxInteraction<int>());
        }

        public IMvxInteraction<bool> KeyboardInteraction
        {
            get => _keyboardInteraction ?? (_keyboardInteraction = new MvxInteraction<bool>());
        }

        /// <summary>
        /// Replaced after every fetch or send; Initialize and the reload paths read its members
        /// without a null check, so it must be non-null by the time Initialize runs.
        /// </summary>
        internal Chat Chat { get; private set; }

        internal bool ShowKeyboardOnStart { get; private set; }

        public override void Prepare(ChatDetailsViewRequest parameter)
        {
            base.Prepare(parameter);

            Chat = parameter.Chat;
            ShowKeyboardOnStart = parameter.ShowKeyboard;
            
            // A null chat is only logged here; nothing stops the view model from continuing.
            if(Chat == null) Logger.LogWarning("Prepare chat with nullable chat data");
            else Logger.LogDebug("Prepare chat with Id = {0}, HuntId = {1}, TerritoryId = {2}, BookingId = {3} ", Chat.Id, Chat.HuntId, Chat.TerritoryId, Chat.BookingId);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            // Stored as JSON under the class-name key, the same key ReloadFromBundle reads back.
            var clonedChat = Chat.GetSaveSateCopy();
            bundle.Data.Add(nameof(ChatDetailsViewModel), JsonConvert.SerializeObject(clonedChat));
        }
        
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            // With no saved entry, or when the JSON fails to deserialize, Chat keeps the value set
            // in Prepare; the failure is only logged.
            if (!state.Data.TryGetValue(nameof(ChatDetailsViewModel), out var json)) return;

            try
            {
                var chat = JsonConvert.DeserializeObject<Chat>(json);
                Chat = chat;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Can't load Chat object from bundle");
            }
        }

        public override Task Initialize()
        {
        	// Title and empty-state text come from the prepared Chat first; Initialize does not
        	// await the cache load that follows, so it can return before the cached chat is
        	// applied.
        	UpdateTitle();
            UpdateEmptyMessage();
            ExceptionGuardedCall(GetCachedChat);

            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Each appearance registers the chat as the service's current chat and then forces a
            // reload from the server.
            MaintainCurrentChat(true);
            ExceptionGuardedCall(ReloadChat);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The keyboard request is dropped if the view has not yet read KeyboardInteraction.
            if(ShowKeyboardOnStart) _keyboardInteraction?.Raise(true);
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            MaintainCurrentChat(false);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Unsubscribing when the view finishes stops a closed chat from still reacting to chat events.
            if(!viewFinishing) return;
            _chatDataUpdatedEventToken?.Dispose();
            _newChatMessageReceivedEventToken?.Dispose();
        }
        
        protected override void AppActivated()
        {
            base.AppActivated();
            
            // Returning to the foreground reloads only when this screen is presented.
            if(IsPresented) ExceptionGuardedCall(ReloadChat);
        }
        
        #region Commands
        public IMvxAsyncCommand ProcessNewChatDataCommand { get; private set; }

        private async Task ProcessNewChatData()
        {
            // Comparing to false passes only for a non-null chat that already exists on the
            // server; a null or new chat ignores the event.
            if(Chat?.IsNew == false)
            {
                Chat = await _chatService.GetChat(Chat.Id, DataReadMode.Cache);
                var oldLastMessageId = GetLastMessageId();
                UpdateMessages();
                var newLastMessageId = GetLastMessageId();
                // Comparing the last message id before and after the rebuild scrolls only when a
                // message was added at the end: last ids 41 then 42 scroll, 42 then 42 do not, and
                // null then 5 (first message) scrolls.
                if(oldLastMessageId != newLastMessageId) ScrollToBottom();
                
                // Marked as viewed only while presented, so events arriving while the screen is
                // hidden leave the chat unread.
                if(IsPresented) await _chatService.MarkChatAsViewed(Chat.Id);
            }
        }

        public IMvxAsyncCommand<Chat> ProcessNewMessageCommand { get; private set; }
        
        private async Task ProcessNewMessage(Chat updatedChat)
        {
            // Events for other chats are ignored, and when Chat is null the comparison is null
            // against an id, which is false.
            if(Chat?.Id == updatedChat.Id)
            {
                Chat = await _chatService.GetChat(Chat.Id, DataReadMode.Cache);
                UpdateMessages();
                // Unlike ProcessNewChatData, this path scrolls every time a message event for this
                // chat arrives.
                ScrollToBottom();
                
                if(IsPresented) await _chatService.MarkChatAsViewed(Chat.Id);
            }
        }

        public IMvxAsyncCommand SendMessageCommand { get; private set; }
        
        private async Task SendMessage()
        {
            // Message is cleared only after a successful send; if sending throws, the typed text
            // stays and the exception reaches the command, while finally still re-enables sending.
            MessageSending = true;
            try
            {
                await SendNewMessage(_message);
                Message = null;
                ScrollToBottom();
            }
            finally
            {
                MessageSending = false;
            }
        }

        public IMvxAsyncCommand SendFileCommand { get; private set; }

        private async Task SendFile()
        {
            try
            {
                var file = await SelectFile();
                if(file == null) return;
                
                // The sending flag is set only after a file is chosen; cancelling the picker
                // returns early, and the finally block still resets the flag.
                MessageSending = true;
                var uploadResult = await _chatService.UploadFile(file);
                // The file is uploaded first and its file name is sent as the message text
                // together with the upload result.
                await SendNewMessage(file.Name, uploadResult);
                ScrollToBottom();
            }
            finally
            {
                MessageSending = false;
            }
        }

        public IMvxAsyncCommand<ChatMessageAttachmentItemViewModel> PreviewAttachmentCommand { get; private set; }
        
        private async Task PreviewAttachment(ChatMessageAttachmentItemViewModel item)
        {
            var file = item.File;
            if(Chat != null && file != null)
            {
                // Attachments without an OriginalUri are not previewed; otherwise the file is
                // downloaded to its local chat path only when missing, and the preview also
                // receives every local file of that chat.
                if(string.IsNullOrWhiteSpace(file?.OriginalUri)) return;

                var filePath = _chatService.GetChatFilePath(item.Chat.Id, item.Message.Id, item.File.Name);
                if (!_chatService.ChatFileExists(filePath)) await DownloadFile(file, filePath);

                var chatFiles = _chatService.GetChatFiles(item.Chat.Id);
                UserInteraction.ShowPreview(filePath, chatFiles);
            }
        }
        #endregion
        
        private async Task GetCachedChat()
        {
            // A new chat has no server id to read from the cache, so only the empty state is set.
            if(Chat.IsNew)
            {
                UpdateEmptyMessagesState();
                return;
            }

            var cachedChat = await _chatService.GetChat(Chat.Id, DataReadMode.Cache);
            // A cache miss keeps the prepared chat, but title, empty state and messages are still
            // refreshed from it.
            if(cachedChat != null) Chat = cachedChat;

            UpdateTitle();
            UpdateEmptyMessagesState();
            UpdateMessages();
        }

        private async Task ReloadChat()
        {
            // New chats are searched for at most once, existing chats are forced from the server;
            // a null result leaves the screen unchanged.
            var reloadedChat = Chat.IsNew ? await FindChat() : await _chatService.GetChat(Chat.Id, DataReadMode.Forced);
            if(reloadedChat == null) return;

            Chat = reloadedChat;
            UpdateTitle();
            UpdateEmptyMessagesState();
            
            var oldLastMessageId = GetLastMessageId();
            UpdateMessages();
            var newLastMessageId = GetLastMessageId();
            var scrollToBottom = oldLastMessageId != newLastMessageId;
            
            if(scrollToBottom) ScrollToBottom();
            // IsNew is checked again because FindChat may have replaced a new chat with one that
            // exists on the server.
            if(!Chat.IsNew) await _chatService.MarkChatAsViewed(Chat.Id);
        }

        private async Task<Chat> FindChat()
        {
            if(_findChatCompleted) return Chat;
            
            UserInteraction.StartProgress("Please wait...");
            try
            {
                Chat foundChat = null;
                // Hunter and outfitter chats are searched by hunt, territory, booking and
                // outfitter ids, support chats by the parameterless search; any other new chat
                // yields null.
                if(Chat.IsNewChatWithHunter || Chat.IsNewChatWithOutfitter) foundChat = await _chatService.FindChat(Chat.HuntId, Chat.TerritoryId, Chat.BookingId, Chat.OutfitterId);
                else if(Chat.IsNewChatWithSupport) foundChat = await _chatService.FindChat();

                return foundChat;
            }
            finally
            {
                _findChatCompleted = true;
                UserInteraction.StopProgress();
            }
        }

        private async Task SendNewMessage(string message, FileUploadResult file = null)
        {
            // A new outfitter or hunter chat must start with text: the Ask call creates the chat
            // and returns it, so later sends take the existing-chat branch, and a file as first
            // message throws DomainViolationException.
            if (Chat == null) return;
            
            if(Chat.IsNewChatWithOutfitter)
            {
                if(file != null) throw new DomainViolationException("Error", "Send text as first message to outfitter!");
                Chat = await _chatService.AskOutfitter(message, Chat.HuntId, Chat.TerritoryId, Chat.BookingId, Chat.OutfitterId);
                UpdateMessages();
            }
            else if(Chat.IsNewChatWithHunter)
            {
                if(file != null) throw new DomainViolationException("Error", "Send text as first message to hunter!");
                Chat = await _chatService.AskHunter(message, Chat.BookingId);
                UpdateMessages();
            }
            else
            {
                var chatMessage = await _chatService.SendMessage(Chat.Id, message, file);
                // After sending, the chat is re-read from the cache by the returned message's
                // ChatId so the rebuilt list includes the new message.
                Chat = await _chatService.GetChat(chatMessage.ChatId, DataReadMode.Cache);
                UpdateMessages();
            }
        }

        private async Task DownloadFile(ChatFile file, string filePath)
        {
            UserInteraction.StartProgress("Loading file...");
            try
            {
                await _chatService.DownloadFile(file, filePath);
            }
            finally
            {
                UserInteraction.StopProgress();
            }
        }

        private async Task<NamedFile> SelectFile()
        {
            var selectItems = new List<Tuple<string, bool>>
            {
                Tuple.Create("Take photo", false),
                Tuple.Create("Open gallery", false),
                Tuple.Create("Upload file", false)
            };
            
            var selectedIndex = await UserInteraction.ShowMultipleItems("Select file source", null, selectItems);
            // The index follows the order of selectItems (0 photo, 1 gallery, 2 file); any other
            // value returns null, and SendFile then stops.
            if(selectedIndex == 0) return await UserInteraction.TakePhoto();
            if(selectedIndex == 1) return await UserInteraction.SelectImage();
            if(selectedIndex == 2) return await UserInteraction.SelectFile();

            return null;
        }

        /// <summary>
        /// Null when the list is empty; attachment items carry their message, so the last item
        /// always yields the id of the latest message.
        /// </summary>
        private int? GetLastMessageId() => Messages.LastOrDefault()?.Message?.Id;
        
        private void UpdateTitle()
        {
            Title = Chat.Title;
        }

        private void UpdateEmptyMessagesState()
        {
            MessagesEmpty = Chat.IsEmpty;
        }

        private void UpdateEmptyMessage()
        {
            // Only new chats get a prompt; when none of the three flags is set, MessagesEmptyText
            // keeps its previous value.
            if(Chat.IsNewChatWithSupport) MessagesEmptyText = "Any questions - just ask!";
            else if(Chat.IsNewChatWithOutfitter) MessagesEmptyText = "Any questions about the hunt? Just ask!";
            else if(Chat.IsNewChatWithHunter) MessagesEmptyText = "Write any comments or questions to hunter!";
        }
        
        private void UpdateSendCommandState()
        {
            SendCommandEnabled = !_messageSending && !string.IsNullOrEmpty(_message);
        }

        private void UpdateMessages()
        {
            Messages.ReplaceWith(SplitMessages(Chat?.Messages));
            // Recomputed from the built list, overriding the Chat.IsEmpty value set by
            // UpdateEmptyMessagesState.
            MessagesEmpty = Messages.IsEmpty();
        }

        private IList<ChatMessageItemViewModel> SplitMessages(IList<ChatMessage> chatMessages)
        {
            var items = new List<ChatMessageItemViewModel>();
            if(chatMessages.IsEmpty()) return items;
            
            // Sorting builds a new list, so the chat's own message list is not reordered.
            chatMessages = chatMessages.OrderBy(msg => msg.SendTime).ToList();
            // Starting from DateTime.MinValue means the first message always differs by date and
            // shows its date.
            var prevMessageDate = DateTime.MinValue;
            for(var index = 0; index < chatMessages.Count; index++)
            {
                items.AddRange(SplitMessage(chatMessages[index], prevMessageDate));
                prevMessageDate = chatMessages[index].SendTime;
            }
            
            return items;
        }

        private IList<ChatMessageItemViewModel> SplitMessage(ChatMessage chatMessage, DateTime prevMessageSendTime)
        {
            var items = new List<ChatMessageItemViewModel>();
            // Dates are compared in local time, so a header appears on the first message of each
            // local day; messages at 23:50 and 00:10 local time get a header on the second even
            // though they are twenty minutes apart.
            var showDate = prevMessageSendTime.ToLocalTime().Date != chatMessage.SendTime.ToLocalTime().Date;
            items.Add(new ChatMessageTextItemViewModel(Chat, chatMessage, showDate));
            
            if(chatMessage.Files != null && chatMessage.Files.Count > 0)
            {
                // Files with a thumbnail become image items and the rest file items; attachment
                // items never show the date, which appears on the text item above them.
                var files = chatMessage.Files.Select(file => 
                {
                    return string.IsNullOrWhiteSpace(file.ThumbnailUri) 
                        ? (ChatMessageAttachmentItemViewModel)new ChatMessageFileItemViewModel(Chat, chatMessage, false, file, PreviewAttachmentCommand) 
                        : (ChatMessageAttachmentItemViewModel)new ChatMessageImageItemViewModel(Chat, chatMessage, false, file, PreviewAttachmentCommand);
                });
                
                items.AddRange(files);
            }

            return items;
        }

        private void ScrollToBottom()
        {
            Logger.LogDebug("Scroll messages to bottom for chat with Id = {0}. Message count = {1}. Scroll Interaction is null = {2}", Chat?.Id, Messages?.Count ?? -1, _scrollInteraction == null);

            // The last index is the scroll target, and an empty list skips the scroll.
            var firstIndex = Messages.Count - 1;
            if(firstIndex < 0) return;

            _scrollInteraction?.Raise(firstIndex);
        }

        private void MaintainCurrentChat(bool viewAppeared)
        {
            // Appearing registers the Chat instance held at that moment; disappearing clears it.
            if(viewAppeared) _chatService.CurrentChat = Chat; else _chatService.CurrentChat = null;
        }
    }
}
