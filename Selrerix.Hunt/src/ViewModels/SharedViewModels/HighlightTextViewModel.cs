/*
 * Pairs a text with an integer range for a view that highlights that part of the text; the range
 * is stored as given without checking it against the text's length.
 */
using MvvmCross.ViewModels;

using Selrerix.Domain;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class HighlightTextViewModel : MvxViewModel
    {
        private string _text;
        private Range<int> _highlightRange;

        public HighlightTextViewModel(string text, Range<int> range)
        {
            Text = text;
            HighlightRange = range;
        }

        /// <summary>
        /// These setters assign the fields directly and raise no change notification, so a view
        /// bound to them will not see later changes.
        /// </summary>
        public string Text
        {
            get => _text;
            set => _text = value;
        }

        public Range<int> HighlightRange
        {
            get => _highlightRange;
            set => _highlightRange = value;
        }
    }
}
