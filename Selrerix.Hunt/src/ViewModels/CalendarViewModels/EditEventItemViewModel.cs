/*
 * Base for the rows of the event edit form. Title and Hint are fixed at construction, and
 * FieldType tags which event field a row belongs to. Content, writable only by subclasses, holds
 * the row's current value, as the date row does with its selected date.
 */
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
  public abstract class EditEventItemViewModel : ItemViewModel
  {
    private object _content;
    private string _title;
    private string _hint;

    public object Content
    {
      get => _content;
      protected set => SetProperty(ref _content, value);
    }

    public string Title
    {
      get => _title;
      private set => SetProperty(ref _title, value);
    }

    public string Hint
    {
      get => _hint;
      private set => SetProperty(ref _hint, value);
    }

    internal CalendarEventEditFieldType FieldType { get; }

    public EditEventItemViewModel(CalendarEventEditFieldType type, string title, string hint)
    {
      Title = title;
      Hint = hint;
      FieldType = type;
    }
  }
}
