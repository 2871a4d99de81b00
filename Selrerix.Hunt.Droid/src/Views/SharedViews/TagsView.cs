using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Util;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

/// <summary>
/// One child view per item of ItemsSource, each made by BindTag; the children are rebuilt when
/// the items, the collection or BindTag change, so a child's index is its item's index.
/// </summary>
public class TagsView : LinearLayout
{
    private IEnumerable _itemsSource;
    private Func<object, View> _bindTag;

    public TagsView(Context context, IAttributeSet attrs) : base(context, attrs) { }

    public Func<object, View> BindTag
    {
        get => _bindTag;
        set { _bindTag = value; Refresh(); }
    }

    public IEnumerable ItemsSource
    {
        get => _itemsSource;
        set
        {
            if (_itemsSource is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnItemsChanged;
            _itemsSource = value;
            if (_itemsSource is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnItemsChanged;
            Refresh();
        }
    }

    private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

    private void Refresh()
    {
        RemoveAllViews();
        if (_itemsSource == null || _bindTag == null) return;
        foreach (var item in _itemsSource) AddView(_bindTag(item));
    }
}
