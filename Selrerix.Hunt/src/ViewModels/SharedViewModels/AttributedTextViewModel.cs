/*
 * Builds styled text in steps. Start with Create, chain AppendText calls to queue text runs, each
 * optionally tagged with attribute types, then call Build. Build publishes the runs as one plain
 * string plus the run list, and raises change notifications for bound views. Until Build runs,
 * Text and AttributedText keep their previous values.
 */
using MvvmCross.ViewModels;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
	public class AttributedTextViewModel : MvxViewModel
	{
        /// <summary>
        /// Runs queued since the last Build. The first append creates the list, and each Build
        /// drops it.
        /// </summary>
        private List<AttributedText> _pendingAttributedText;

        private string _text;
		public string Text
		{
            get => _text;
			private set => SetProperty(ref _text, value);
		}

        private IEnumerable<AttributedText> _attributedText;
		public IEnumerable<AttributedText> AttributedText
        {
            get => _attributedText;
			private set => SetProperty(ref _attributedText, value);
        }

		public AttributedTextViewModel() {  }
		public AttributedTextViewModel(IEnumerable<AttributedText> attributedText)
		{
			AttributedText = attributedText;
		}

		internal static AttributedTextViewModel Create()
		{
			return new AttributedTextViewModel();
		}

		internal AttributedTextViewModel AppendText(string text)
		{
			_pendingAttributedText ??= new List<AttributedText>();
			_pendingAttributedText.Add(new AttributedText(text));
			return this;
		}

		internal AttributedTextViewModel AppendText(string text, params AttributedTextType[] attributes)
        {
            _pendingAttributedText ??= new List<AttributedText>();
            _pendingAttributedText.Add(new AttributedText(text, attributes.ToArray()));
            return this;
        }

		internal void Build()
		{
			if (_pendingAttributedText.IsEmpty())
			{
                Text = null;
                AttributedText = null;
			}
			else
			{
				// The plain text joins the runs with no separator, so "Hello " and "world" give
				// "Hello world".
				Text = string.Join("", _pendingAttributedText.Select(x => x.Text));
				AttributedText = _pendingAttributedText;
			}

			// Clearing the buffer starts a new build. The published AttributedText keeps the list
			// that was just handed over.
			_pendingAttributedText = null;
		}
    }
}
