/*
 * Bottom sheet that shows one or more notification messages on a background colored by type, with
 * a close button. The constructor inflates the layout, keeps the message and button views, and
 * makes the sheet cancelable. After that, UpdateType sets the background and SetMessages the text,
 * and both rely on the views SetView created.
 */
using System.Linq;
using System.Text;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using Selrerix.Hunt.Services;
using Google.Android.Material.BottomSheet;
using AView = Android.Views.View;

namespace Selrerix.Hunt.Shared.Droid.Views;

public class NotificationDialog : BottomSheetDialog, AView.IOnClickListener
{
    AView _contentView;
    Android.Widget.TextView _text;
    Android.Widget.ImageButton _closeButton;

    public NotificationDialog(Android.Content.Context context) : base(context)
    {
        SetView();
        SetCancelable(true);
    }

    public void UpdateType(NotificationType type)
    {
        // White is the fallback for any type other than Error or Info.
        int colorRes = _Microsoft.Android.Resource.Designer.Resource.Color.white;

        if (type == NotificationType.Error)
            colorRes = _Microsoft.Android.Resource.Designer.Resource.Color.red_error;
        if (type == NotificationType.Info)
            colorRes = _Microsoft.Android.Resource.Designer.Resource.Color.green_info;

        // The color resource id is resolved to an ARGB value through the application context
        // before being wrapped in Color.
        Color color = new Color(ContextCompat.GetColor(Android.App.Application.Context, colorRes));
        _contentView.SetBackgroundColor(color);
    }

    public void SetMessages(string[] messages)
    {
        // Several messages become a bulleted list with line breaks between entries, e.g. a and b
        // give bullet a, newline, bullet b; one message is shown bare, and a null or empty array
        // clears the text.
        if (messages?.Length > 1)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var message in messages)
            {
                //Add new line after element if it's not the last one
                if (message == messages.Last())
                    sb.Append($"• {message}");
                else
                    sb.AppendLine($"• {message}");
            }
            _text.Text = sb.ToString();
        }
        else if (messages?.Length == 1)
        {
            _text.Text = messages[0];
        }
        else
        {
            _text.Text = string.Empty;
        }
    }

    private void SetView()
    {
        _contentView = LayoutInflater.Inflate(_Microsoft.Android.Resource.Designer.Resource.Layout.dialog_notification, null);
        _text = _contentView.FindViewById<Android.Widget.TextView>(_Microsoft.Android.Resource.Designer.Resource.Id.message);
        _closeButton = _contentView.FindViewById<Android.Widget.ImageButton>(_Microsoft.Android.Resource.Designer.Resource.Id.close);
        // The dialog itself is the click listener, and OnClick dismisses only when the tapped view
        // is the close button.
        _closeButton.SetOnClickListener(this);

        SetContentView(_contentView);
    }

    public void OnClick(AView v)
    {
        if (v == _closeButton)
            Dismiss();
    }
}
