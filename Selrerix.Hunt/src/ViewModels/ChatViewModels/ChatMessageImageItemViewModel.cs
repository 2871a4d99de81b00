/*
 * Represents an image attachment row showing a thumbnail; ShowImageCommand passes this item to the
 * same shared attachment command, so tapping an image follows the same download and preview path
 * as a file row.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatMessageImageItemViewModel : ChatMessageAttachmentItemViewModel
    {
        private string _thumbnailUri;
        
        public ChatMessageImageItemViewModel(Chat chat, ChatMessage message, bool showDate, ChatFile file, IMvxAsyncCommand<ChatMessageAttachmentItemViewModel> attachmentCommand) : base(chat, message, showDate, file, attachmentCommand)
        {
            // ChatDetailsViewModel builds this class only when ThumbnailUri is not blank.
            ThumbnailUri = file.ThumbnailUri;
            ShowImageCommand = new MvxAsyncCommand(ShowImage);
        }
        
        public string ThumbnailUri
        {
            get => _thumbnailUri;
            private set => SetProperty(ref _thumbnailUri, value);
        }

        public IMvxAsyncCommand ShowImageCommand { get; private set; }
        
        private Task ShowImage() => AttachmentCommand.ExecuteAsync(this);
    }
}
