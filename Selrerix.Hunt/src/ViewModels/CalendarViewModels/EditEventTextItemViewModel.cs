/*
 * Edit field for free text: ContentType is fixed at construction, and every Text assignment is
 * also copied into the inherited Content.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
    public class EditEventTextItemViewModel : EditEventItemViewModel
    {
        private InputContentType _contentType;
        private string? _text;

        public EditEventTextItemViewModel(CalendarEventEditFieldType type, InputContentType contentType, string? title, string? hint) : base(type, title, hint)
        {
            ContentType = contentType;
        }

        public InputContentType ContentType
        {
            get => _contentType;
            private set => SetProperty(ref _contentType, value);
        }

        public string? Text
        {
            get => _text;
            set
            {
                SetProperty(ref _text, value);

                // Set on every assignment, even an unchanged one, so Content always holds the
                // latest Text.
                Content = value;
            }
        }
    }
}
