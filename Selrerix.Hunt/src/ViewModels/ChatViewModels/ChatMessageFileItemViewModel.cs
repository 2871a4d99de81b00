/*
 * Represents a non-image attachment row: it shows the file name, and OpenFileCommand passes this
 * item to the shared attachment command supplied by ChatDetailsViewModel, which downloads and
 * previews the file.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatMessageFileItemViewModel : ChatMessageAttachmentItemViewModel
    {
        private string _fileName;
        
        public ChatMessageFileItemViewModel(Chat chat, ChatMessage message, bool showDate, ChatFile file, IMvxAsyncCommand<ChatMessageAttachmentItemViewModel> attachmentCommand) : base(chat, message, showDate, file, attachmentCommand)
        {
            FileName = file.Name;
            OpenFileCommand = new MvxAsyncCommand(OpenFile);
        }
        
        public string FileName
        {
            get => _fileName;
            private set => SetProperty(ref _fileName, value);
        }

        public IMvxAsyncCommand OpenFileCommand { get; private set; }
        
        /// <summary>
        /// Passing this item lets the handler read its Chat, Message and File to build the local
        /// file path.
        /// </summary>
        private Task OpenFile() => AttachmentCommand.ExecuteAsync(this);
    }
}
