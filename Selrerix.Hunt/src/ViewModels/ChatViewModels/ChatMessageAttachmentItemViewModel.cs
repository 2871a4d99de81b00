/*
 * Base for chat message rows that carry one ChatFile: it keeps the file and the parent's preview
 * command, which subclasses run with themselves as the argument so the parent can open the
 * attachment.
 */
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatMessageAttachmentItemViewModel : ChatMessageItemViewModel
    {
        public ChatMessageAttachmentItemViewModel(Chat chat, ChatMessage message, bool showDate, ChatFile file, IMvxAsyncCommand<ChatMessageAttachmentItemViewModel> attachmentCommand) : base(chat, message, showDate)
        {
            AttachmentCommand = attachmentCommand;
            File = file;
        }
        
        /// <summary>
        /// Protected, so only subclasses execute it.
        /// </summary>
        protected IMvxAsyncCommand<ChatMessageAttachmentItemViewModel> AttachmentCommand { get; private set; }

        internal ChatFile File { get; private set; }
    }
}
