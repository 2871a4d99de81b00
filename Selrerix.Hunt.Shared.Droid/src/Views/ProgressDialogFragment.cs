/*
 * Full-screen dialog fragment that shows a progress message over a dimmed, transparent window.
 * NewInstance stores the message in the argument bundle, so it survives fragment recreation.
 * OnCreate applies the full-screen theme, and OnCreateView reads the message back. OnStart and
 * configuration changes reapply the full-size window settings.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Selrerix.Hunt.Shared.Droid.Views;

public class ProgressDialogFragment : AndroidX.Fragment.App.DialogFragment
{
    private const string MESSAGE_ARG = "message";

    /// <summary>
    /// A public parameterless constructor lets the fragment manager recreate the fragment; the
    /// message then comes only from Arguments.
    /// </summary>
    public ProgressDialogFragment() { }

    public static ProgressDialogFragment NewInstance(string message)
    {
        var bundle = new Android.OS.Bundle();
        // Null or empty messages are left out of the bundle, and OnCreateView then falls back to
        // an empty string.
        if (!string.IsNullOrEmpty(message))
        {
            bundle.PutString(MESSAGE_ARG, message);
        }

        var fragment = new ProgressDialogFragment();
        fragment.Arguments = bundle;
        return fragment;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle? savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);

        View view = inflater.Inflate(_Microsoft.Android.Resource.Designer.Resource.Layout.dialog_progress, null);
        TextView progressText = view.FindViewById<TextView>(_Microsoft.Android.Resource.Designer.Resource.Id.progress_text);
        // Arguments is always set by NewInstance, so the lookup only has to handle a missing key.
        progressText.Text = Arguments.GetString(MESSAGE_ARG, string.Empty);

        return view;
    }

    public override void OnCreate(Android.OS.Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetStyle((int)DialogFragmentStyle.Normal, _Microsoft.Android.Resource.Designer.Resource.Style.AppTheme_AlertDialog_FullScreen);
    }

    public override void OnStart()
    {
        base.OnStart();
        UpdateLayout();
    }

    public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
    {
        base.OnConfigurationChanged(newConfig);
        UpdateLayout();
        // Keeps the soft keyboard hidden after a rotation or other configuration change.
        Dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
    }

    private void UpdateLayout()
    {
        // Both dimensions match the parent, so the dialog covers the whole screen rather than
        // wrapping its content.
        int width = ViewGroup.LayoutParams.MatchParent;
        int height = ViewGroup.LayoutParams.MatchParent;
        Dialog.Window.SetLayout(width, height);
        // A half dim darkens the activity behind, and the transparent background lets only the
        // inflated layout draw.
        Dialog.Window.SetDimAmount(0.5f);
        Dialog.Window.AddFlags(WindowManagerFlags.TranslucentStatus);
        Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
    }
}
