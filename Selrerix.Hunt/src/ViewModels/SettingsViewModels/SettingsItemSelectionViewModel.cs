/*
 * A settings row that shows a current choice: an arbitrary object plus a caption derived from it
 * by a supplied function. Setting SelectedItem recomputes SelectedItemTitle every time, even when
 * the value is unchanged, so the caption follows the object.
 */
using System;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class SettingsItemSelectionViewModel : SettingsItemViewModel
{
    private Func<object, string> _selectedItemTitleFunc;
    private string _selectedItemTitle;
    private object _selectedItem;
    private IMvxAsyncCommand<SettingsItemSelectionViewModel> _selectionCommand;

    public SettingsItemSelectionViewModel(string title, object selectedItem, Func<object, string> selectedItemTitleFunc, IMvxAsyncCommand<SettingsItemSelectionViewModel> selectionCommand) : base(title)
    {
        // This must be stored before SelectedItem is assigned, because that setter calls the
        // function; reversing the order would invoke a null delegate.
        _selectedItemTitleFunc = selectedItemTitleFunc;
        SelectedItem = selectedItem;
        SelectedItemTitle = selectedItemTitleFunc(selectedItem);
        SelectionCommand = selectionCommand;
    }

    public string SelectedItemTitle
    {
        get => _selectedItemTitle;
        set => SetProperty(ref _selectedItemTitle, value);
    }

    public object SelectedItem
    {
        get => _selectedItem;
        set
        {
            SetProperty(ref _selectedItem, value);
            SelectedItemTitle = _selectedItemTitleFunc(_selectedItem);
        }
    }

    public IMvxAsyncCommand<SettingsItemSelectionViewModel> SelectionCommand
    {
        get => _selectionCommand;
        private set => SetProperty(ref _selectionCommand, value);
    }
}
