/*
 * A titled settings row that adds no behaviour to the base item.
 */
namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class SettingsItemCategoryViewModel : SettingsItemViewModel
{
    public SettingsItemCategoryViewModel(string title) : base(title)
    {
    }
}
