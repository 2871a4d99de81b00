/*
 * Holds a titled message panel where setting Title or Message also recomputes that part's own
 * visibility flag, while the overall Visible flag is derived only in the constructors and
 * otherwise has to be set directly.
 */
using Selrerix.ExternalTypeExtensions;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class InfoPanelViewModel : MvxViewModel
    {
        private string _title;
        private bool _titleVisible;
        private string _message;
        private bool _messageVisible;
        private bool _visible;

        /// <summary>
        /// Leaves title, message and every visibility flag at their defaults, so the panel starts
        /// hidden.
        /// </summary>
        public InfoPanelViewModel()
        {
        }

        public InfoPanelViewModel(string message)
        {
            Message = message;
            Visible = !message.IsEmpty();
        }

        public InfoPanelViewModel(string title, string message)
        {
            Title = title;
            Message = message;
            // The panel shows if either part has text, for example an empty title with a non-empty
            // message.
            Visible = !title.IsEmpty() || !message.IsEmpty();
        }

        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
                // Reads the stored field after SetProperty so the flag follows the value just
                // assigned.
                TitleVisible = !_title.IsEmpty();
            }
        }

        public bool TitleVisible
        {
            get => _titleVisible;
            private set => SetProperty(ref _titleVisible, value);
        }

        public string Message
        {
            get => _message;
            set
            {
                SetProperty(ref _message, value);
                MessageVisible = !_message.IsEmpty();
            }
        }

        public bool MessageVisible
        {
            get => _messageVisible;
            private set => SetProperty(ref _messageVisible, value);
        }

        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }
    }
}
