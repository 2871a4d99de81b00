/*
 * A date field row in the event edit form. SelectDateCommand hands this item to a routine supplied
 * by its creator, which can then assign SelectedDate. Each assignment copies the value into the
 * base Content and passes it to the creator's change callback. MinDate and MaxDate are plain
 * settable values for views to bind.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
  public class EditEventDateItemViewModel : EditEventItemViewModel
  {
    private DateTime? _minDate;
    private DateTime? _maxDate;
    private DateTime? _selectedDate;
    private string _selectionHint;

    public DateTime? MinDate
    {
      get => _minDate;
      set => SetProperty(ref _minDate, value);
    }

    public DateTime? MaxDate
    {
      get => _maxDate;
      set => SetProperty(ref _maxDate, value);
    }

    public DateTime? SelectedDate
    {
      get => _selectedDate;
      set
      {
        // Content and the callback update on every assignment, including an unchanged value or
        // null. The callback may be absent.
        SetProperty(ref _selectedDate, value);
        Content = value;
        OnSelectedDateChanged?.Invoke(value);
      }
    }

    public string SelectionHint
    {
      get => _selectionHint;
      private set => SetProperty(ref _selectionHint, value);
    }

    internal Action<DateTime?> OnSelectedDateChanged { get; }

    public IMvxAsyncCommand SelectDateCommand { get; }

    public EditEventDateItemViewModel(
      CalendarEventEditFieldType type,
      string title,
      string hint,
      string selectionHint,
      Func<EditEventDateItemViewModel, Task> selectDate,
      Action<DateTime?> onSelectedDateChanged) : base(type, title, hint)
    {
      SelectionHint = selectionHint;
      SelectDateCommand = new MvxAsyncCommand(() => selectDate(this));
      OnSelectedDateChanged = onSelectedDateChanged;
    }
  }
}
