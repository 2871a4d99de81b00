/*
 * Edits search filters on a screen with two auto-complete boxes, a removable species tag list and
 * a toggle that shows or hides extra filters. OnCreate wires the editor-action handlers, the tag
 * factory and a view-model PropertyChanged listener, and Cleanup removes all three subscriptions.
 * Removing a tag maps the tapped button back to a selected species through its child index. Home
 * and back both close through CloseCommand with false.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.Core.Content;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using MvvmCross.Platforms.Android.Binding.Views;
using System.ComponentModel;

namespace Selrerix.Hunt.Droid.Views.HuntSearchViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class SearchFilterActivity : Activity<SearchFilterViewModel>, View.IOnClickListener
{
    private MvxAutoCompleteTextView? _destinationsEditText;
    private MvxAutoCompleteTextView? _speciesEditText;
    private TagsView? _speciesTagsView;
    private TextView? _showFiltersText;
    protected override int LayoutResource => Resource.Layout.activity_search_filter_view;

    protected override int? OptionsMenuResource => Resource.Menu.menu_common;

    protected override void OnCreate(Bundle? bundle)
    {
        base.OnCreate(bundle);
        
        _destinationsEditText = FindViewById<MvxAutoCompleteTextView>(Resource.Id.destinationsEditText);
        // Both boxes share one handler, which only reacts to the Done action.
        _destinationsEditText.EditorAction += AutoCompleteEditorAction;
        
        _speciesEditText = FindViewById<MvxAutoCompleteTextView>(Resource.Id.speciesEditText);
        _speciesEditText.EditorAction += AutoCompleteEditorAction;
        
        _speciesTagsView = FindViewById<TagsView>(Resource.Id.speciesTagsView);
        // The tags view calls this factory for each tag; every remove button reports to this
        // activity's OnClick.
        _speciesTagsView!.BindTag = item =>
        {
            var tagView = LayoutInflater.Inflate(Resource.Layout.view_tag, null);
            var tagTextView = tagView.FindViewById<TextView>(Resource.Id.tagTextView)!;
            // The tag shows the item's ToString text, so the item type decides the label.
            tagTextView.Text = item.ToString();
            
            var removeView = tagView.FindViewById<ImageButton>(Resource.Id.removeView)!;
            removeView.SetOnClickListener(this);
            
            return tagView;
        };
        
        _showFiltersText = FindViewById<TextView>(Resource.Id.showFiltersText);
        // The icon is set once from the current state, then refreshed through PropertyChanged.
        UpdateShowFiltersIcon();
        // Cleanup unsubscribes this so the view model does not keep a reference to the finished
        // activity.
        ViewModel.PropertyChanged += ViewModelPropertyChanged;
    }

    protected override void SetupStatusBar()
    {
        // The status bar is drawn in black here instead of using the base setup.
        HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.black);
    }

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        SupportActionBar!.SetTitle(Resource.String.CustomizeSearch);
        // The close icon replaces the usual back arrow, but Home still runs the same close path as
        // Back.
        SupportActionBar!.SetHomeAsUpIndicator(Resource.Drawable.ic_close_24_custom);
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            case Android.Resource.Id.Home:
                // Home and Back both pass false to CloseCommand, so every exit from this screen is
                // handled the same way.
                ViewModel.CloseCommand.Execute(false);
                return true;
            case Resource.Id.reset:
                ViewModel.ResetCommand.Execute();
                return true;
            default:
                return base.OnOptionsItemSelected(item);
        }
    }

    /// <summary>
    /// The base is not called, so Back never finishes the activity by itself; closing is left to
    /// the view model.
    /// </summary>
    public override void OnBackPressed()
    {
        ViewModel.CloseCommand.Execute(false);
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        ViewModel.PropertyChanged -= ViewModelPropertyChanged;
        _destinationsEditText!.EditorAction -= AutoCompleteEditorAction;
        _speciesEditText!.EditorAction -= AutoCompleteEditorAction;
    }

    private void ViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Only ShowOnlyMainFilters affects this view; other property changes are ignored.
            case nameof(ViewModel.ShowOnlyMainFilters):
                UpdateShowFiltersIcon();
                break;
        }
    }
    
    private void UpdateShowFiltersIcon()
    {
        // A down chevron means only the main filters are shown, and a right chevron means all
        // filters are shown.
        var drawable = ContextCompat.GetDrawable(this, ViewModel.ShowOnlyMainFilters
            ? Resource.Drawable.ic_chevron_down_24_custom
            : Resource.Drawable.ic_chevron_right_24_custom);
        
        _showFiltersText!.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawable, null);
    }

    public void OnClick(View? v)
    {
        // Tag was removed
        var frameLayout = v!.Parent as LinearLayout;
        // The button sits in a LinearLayout inside a FrameLayout that is a direct child of the
        // tags view. If that nesting changes, the casts yield null.
        var parentFrameLayout = frameLayout!.Parent as FrameLayout;
                
        // The child index is taken to match the order of SelectedItems. For example, tapping
        // remove on the third tag gives index 2 and deselects the third selected species; -1 means
        // the frame is not a child, and nothing happens.
        var indexOf = _speciesTagsView!.IndexOfChild(parentFrameLayout);
        if (indexOf >= 0)
        {
            var tag = ViewModel.Species.SelectedItems?.ElementAt(indexOf);
            if (tag != null)
            {
                ViewModel.Species.DeselectItemCommand.Execute(tag);
            }
        }
    }
    
    private void AutoCompleteEditorAction(object? sender, TextView.EditorActionEventArgs e)
    {
        // Other editor actions pass through without closing the keyboard.
        if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
        {
            var editText = (EditText) sender!;
            editText.ClearFocus();
            // Hiding the keyboard is posted so it runs after the focus change has been processed
            // on the UI thread.
            editText.Post(() =>
            {
                // "input_method" is the service name that Context.InputMethodService stands for.
                var inputMethodManager = (Android.Views.InputMethods.InputMethodManager) editText.Context.GetSystemService("input_method")!;
                inputMethodManager.HideSoftInputFromWindow(editText.WindowToken, 0);
            });
        }
    }
}
