/*
 * A settings row with an on/off state that reports each change through an optional command.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class SettingsItemSwitchViewModel : SettingsItemViewModel
{
    private bool _enabled;
    private IMvxCommand<SettingsItemSwitchViewModel> _switchCommand;

    public SettingsItemSwitchViewModel(string title, bool enabled = false) : base(title)
    {
        Enabled = enabled;
    }

    public SettingsItemSwitchViewModel(string title, bool enabled, IMvxCommand<SettingsItemSwitchViewModel> switchCommand) : this(title, enabled)
    {
        SwitchCommand = switchCommand;
    }

    public bool Enabled
    {
        get => _enabled;
        set
        {
            // SetProperty returns true only on a real change, so the command runs once per toggle
            // with this row as argument; in the constructor the command is still null, so the
            // initial value triggers nothing.
            if (SetProperty(ref _enabled, value)) SwitchCommand?.Execute(this);
        }
    }

    public IMvxCommand<SettingsItemSwitchViewModel> SwitchCommand
    {
        get => _switchCommand;
        private set => SetProperty(ref _switchCommand, value);
    }
}
