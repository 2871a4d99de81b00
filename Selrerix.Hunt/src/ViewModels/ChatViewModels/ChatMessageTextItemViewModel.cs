/*
 * Represents the text row of a message; ChatDetailsViewModel adds one per message ahead of its
 * attachment rows, and only this row receives the day-change date flag.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
    public class ChatMessageTextItemViewModel : ChatMessageItemViewModel
    {
        private string _text;
        
        public ChatMessageTextItemViewModel(Chat chat, ChatMessage message, bool showDate) : base(chat, message, showDate)
        {
            Text = message.Text;
        }
        
        public string Text
        {
            get => _text;
            private set => SetProperty(ref _text, value);
        }
    }
}
