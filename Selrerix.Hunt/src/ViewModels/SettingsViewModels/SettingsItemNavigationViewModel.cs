/*
 * A settings row that pairs a title with an async command, run when the row is chosen, plus an
 * optional description or warning flag. The two extra constructors chain to the basic one, so the
 * command is always set first; each sets only one of description or warning, leaving the other at
 * null or false.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class SettingsItemNavigationViewModel : SettingsItemViewModel
{
    private string _description;
    private bool _warning;
    private IMvxAsyncCommand _navigationCommand;
    public SettingsItemNavigationViewModel(string title, IMvxAsyncCommand navigationCommand) : base(title)
    {
        NavigationCommand = navigationCommand;
    }

    public SettingsItemNavigationViewModel(string title, string description, IMvxAsyncCommand navigationCommand) : this(title, navigationCommand)
    {
        Description = description;
    }

    public SettingsItemNavigationViewModel(string title, bool warning, IMvxAsyncCommand navigationCommand) : this(title, navigationCommand)
    {
        Warning = warning;
    }

    public string Description
    {
        get => _description;
        set => SetProperty(ref _description, value);
    }

    public bool Warning
    {
        get => _warning;
        private set => SetProperty(ref _warning, value);
    }

    public IMvxAsyncCommand NavigationCommand
    {
        get => _navigationCommand;
        private set => SetProperty(ref _navigationCommand, value);
    }
}
