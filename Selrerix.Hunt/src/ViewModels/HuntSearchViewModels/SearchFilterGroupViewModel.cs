/*
 * Shows a selectable list of options for one search filter group and reports the chosen ones back.
 * Prepare copies the request's parallel lists (items, display names, preselected indexes), and
 * Initialize turns them into one FilterGroupItemViewModel row per item. The commands then toggle
 * or clear the rows' Selected flags. Done gathers the underlying items of the selected rows into a
 * SearchFilterGroupChangedEvent tagged with the group type and closes with it, while Close leaves
 * without creating any event.
 */
using System;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.Collections.Generic;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.HuntSearchViewModels;

/// <summary>
/// One row of the list: it wraps an arbitrary underlying item with a display name and a bindable
/// selection flag. Item is internal and read back only when Done builds the result.
/// </summary>
public class FilterGroupItemViewModel : ItemViewModel
{
    private string? _name;
    private bool _selected;

    public FilterGroupItemViewModel(object item, string name, bool selected)
    {
        Name = name;
        Selected = selected;
        Item = item;
    }

    public string? Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    public bool Selected
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    internal object Item { get; private set; }
}

public class SearchFilterGroupViewModel : PageViewModel<SearchFilterGroupRequest>
{
    private SearchFilterGroupType _groupType;

    private IList<object>? _groupItems;
    private IList<string>? _groupItemNames;
    private IList<int>? _preselectedIndexes;

    private string? _title;

    #region --- Public Properties ---

    public MvxObservableCollection<FilterGroupItemViewModel> GroupItems { get; }
        = new MvxObservableCollection<FilterGroupItemViewModel>();

    public SearchFilterGroupViewModel()
    {
        SelectItemCommand = CreateCommand<FilterGroupItemViewModel>(nameof(SelectItemCommand), SelectItem);
        ResetCommand = CreateCommand(nameof(ResetCommand), Reset);
        DoneCommand = CreateAsyncCommand(nameof(DoneCommand), Done);
        CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
    }

    public string? Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    #endregion

    #region --- Overrides ---

    public override void Prepare(SearchFilterGroupRequest parameter)
    {
        base.Prepare(parameter);

        // Prepare only stores the request values and builds no rows. UpdateGroupItems relies on
        // these fields being set, so Prepare must run before Initialize.
        _groupType = parameter.GroupType;
        _groupItems = parameter.GroupItems;
        _groupItemNames = parameter.GroupItemNames;
        _preselectedIndexes = parameter.PreselectedIndexes;
        _title = parameter.Title;
    }

    public override Task Initialize()
    {
        UpdateGroupItems();
        return base.Initialize();
    }

    #endregion

    #region --- Commands ---

    public IMvxCommand<FilterGroupItemViewModel> SelectItemCommand { get; private set; }
    private void SelectItem(FilterGroupItemViewModel item)
    {
        // Toggles instead of setting, so tapping a selected row deselects it and any number of
        // rows can be selected at once.
        item.Selected = !item.Selected;
    }

    public IMvxCommand ResetCommand { get; private set; }
    private void Reset()
    {
        // Clear all selection
        foreach(var item in GroupItems)
            item.Selected = false;
    }

    public IMvxAsyncCommand DoneCommand { get; private set; }
    private async Task Done()
    {
        // The result follows list order, not the order in which rows were tapped. When nothing is
        // selected, an empty list is still sent in the event.
        var selectedItems = GroupItems
            .Where(x => x.Selected)
            .Select(x => x.Item)
            .ToList();

        var closeEvent = new SearchFilterGroupChangedEvent(this, _groupType, selectedItems);

        await CloseWithEvent(closeEvent);
    }

    public IMvxAsyncCommand CloseCommand { get; private set; }
    /// <summary>
    /// Unlike Done, this closes the page without creating a SearchFilterGroupChangedEvent.
    /// </summary>
    private async Task Close()
    {
        await NavigationService.Close(this);
    }

    #endregion

    #region --- Private Voids ---

    /// <summary>
    /// Builds rows by index across three parallel lists. GroupItemNames needs at least as many
    /// entries as GroupItems or the indexing throws, and preselected indexes outside the range
    /// never match. For example, items [a,b,c], names [A,B,C] and preselected [2] yield rows A off,
    /// B off and C on. ReplaceWith then swaps in the whole set at once.
    /// </summary>
    private void UpdateGroupItems()
    {
        var items = new List<FilterGroupItemViewModel>();
        for (var i = 0; i < _groupItems!.Count; i++)
        {
            var item = new FilterGroupItemViewModel(_groupItems[i], _groupItemNames![i], _preselectedIndexes!.Contains(i));
            items.Add(item);
        }
        GroupItems.ReplaceWith(items);
    }

    #endregion
}
