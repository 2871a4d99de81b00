/*
 * A settings row whose base title holds hint text; it adds no behaviour.
 */
namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class SettingsItemHintViewModel : SettingsItemViewModel
{
    public SettingsItemHintViewModel(string text) : base(text)
    {
    }
}
