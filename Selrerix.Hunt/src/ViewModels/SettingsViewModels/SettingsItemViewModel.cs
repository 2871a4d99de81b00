/*
 * The base for the settings rows: a title set once in the constructor, and an interaction flag
 * that starts true and can be changed later.
 */
namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public abstract class SettingsItemViewModel : ItemViewModel
{
    private string _title;
    private bool _interactionEnabled;

    public SettingsItemViewModel(string title)
    {
        Title = title;
        InteractionEnabled = true;
    }

    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public bool InteractionEnabled
    {
        get => _interactionEnabled;
        set => SetProperty(ref _interactionEnabled, value);
    }
}
