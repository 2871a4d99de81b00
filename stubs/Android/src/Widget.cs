// Stand-in for Android.Widget, Android.Webkit and the AndroidX/Material widgets (Mono.Android, Xamarin.AndroidX, Xamarin.Google.Android.Material): each widget keeps its state and raises its events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android, AndroidX and Material widgets as plain .NET objects that do no drawing or
    /// layout. Each setter stores its value, and calls that stand for user input, such as SetText,
    /// setting Checked, PerformItemClick, SetQuery and Navigate, raise the matching events directly
    /// on the caller's thread. Layout parameters only carry their sizes, weights and gravity.
    /// DatePicker takes its date from an inner EditText, so typing a valid yyyy-mm-dd string there
    /// changes DateTime, and WebView keeps only the last URL it loaded or accepted.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        /// <summary>
        /// Replaces the whole gravity here, where Android changes only its horizontal bits and
        /// keeps the vertical ones.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags horizontalGravity) => Gravity = horizontalGravity;
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void ScrollTo(int x, int y) => RaiseScrollChange(x, y, ScrollX, ScrollY);
        /// <summary>
        /// Jumps at once here, where Android animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TextView : View
    {
        ICharSequence _text = new Java.Lang.String("");
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text { get => _text?.ToString() ?? ""; set => SetText(value); }
        public ICharSequence TextFormatted { get => _text; set => SetText(value, BufferType.Normal); }
        public int Length => Text.Length;
        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public float TextSize { get; set; } = 14;
        public Typeface Typeface { get; set; } = Typeface.Default;
        public TypefaceStyle TypefaceStyle { get; private set; }
        public GravityFlags Gravity { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
        public ImeAction ImeOptions { get; set; }
        public int TextAppearance { get; set; }
        public int MaxLines { get; set; } = int.MaxValue;
        public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        IOnEditorActionListener _editorListener;

        public void SetText(string text) => SetText(new Java.Lang.String(text), BufferType.Normal);
        public void SetText(int resId) => SetText(Resources.GetString(resId));
        public void SetText(ICharSequence text, BufferType type)
        {
            var old = Text;
            var now = text?.ToString() ?? "";
            // Equal text raises no events here, whereas Android's setText notifies its text
            // watchers even when the text is unchanged.
            if (old == now) { _text = text ?? new Java.Lang.String(""); return; }
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, now.Length));
            _text = text ?? new Java.Lang.String("");
            TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, now.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(now)));
        }
        public void Append(string text) => SetText(Text + text);
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextColor(ColorStateList colors) => CurrentTextColor = colors.DefaultColor;
        /// <summary>
        /// The unit is ignored and the size is kept as given, where Android converts it to pixels,
        /// so TextSize reads back in pixels there.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) =>
            CompoundDrawables = new[] { left, top, right, bottom }.Select(id => id == 0 ? null : Drawable.FromResource(Context, id)).ToArray();
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => CompoundDrawables = new[] { left, top, right, bottom };
        public void SetOnEditorActionListener(IOnEditorActionListener l) => _editorListener = l;
        /// <summary>The keyboard's action key (Done, Go, Search...) pressed in this field.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (_editorListener != null && _editorListener.OnEditorAction(this, actionCode, null)) return;
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public enum BufferType { Normal, Spannable, Editable }
        public interface IOnEditorActionListener : IJavaObject { bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// An index past the end of the text is stored here, where Android throws.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IListAdapter Adapter { get; set; }
        public int Threshold { get; set; } = 2;
        public bool IsPopupShowing { get; private set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public void ShowDropDown() => IsPopupShowing = true;
        public void DismissDropDown() => IsPopupShowing = false;
        /// <summary>A tap on a suggestion of the drop-down.</summary>
        public void PerformItemClick(int position)
        {
            // The field's text is left as it was here, where Android first replaces it with the
            // chosen suggestion.
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, position));
            DismissDropDown();
        }
    }

    public interface IListAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public event EventHandler DataSetChanged;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public virtual long GetItemId(int position) => position;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }
    public static class AdapterView
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(object parent, View view, int position, long id) { View = view; Position = position; Id = id; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
    }

    public class CompoundButton : Button
    {
        bool _checked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Checked
        {
            get => _checked;
            set { if (_checked == value) return; _checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick()
        {
            // A disabled button neither toggles nor reports the click here, where Android's
            // performClick toggles it regardless; an enabled one always returns true, where
            // Android returns whether a click listener ran.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        public ColorFilter ColorFilter { get; private set; }
        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : Drawable.FromResource(Context, resId);
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(Resources, bm);
        public void SetColorFilter(Color color) => ColorFilter = new ColorFilter(color.ToArgb());
    }
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }
    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class DatePicker : FrameLayout
    {
        readonly EditText _field;
        /// <summary>The day is typed into its field (yyyy-mm-dd), as the wheels would set it.</summary>
        public DatePicker(Context context) : base(context)
        {
            _field = new EditText(context) { Hint = "yyyy-mm-dd" };
            _field.AfterTextChanged += (_, _) => { if (DateTime.TryParseExact(_field.Text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d)) DateTime = d; };
            AddView(_field);
        }
        public DateTime DateTime { get; private set; } = DateTime.Today;
        /// <summary>Bounds in milliseconds since the Unix epoch, as Android has them.</summary>
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public int Year => DateTime.Year;
        public int Month => DateTime.Month - 1;
        public int DayOfMonth => DateTime.Day;
        /// <summary>
        /// The date is not held between MinDate and MaxDate here, where Android clamps it to them.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth) => _field.Text = (DateTime = new DateTime(year, month + 1, dayOfMonth)).ToString("yyyy-MM-dd");
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest : IJavaObject { Android.Net.Uri Url { get; } }
    public sealed class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
    }
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }

    /// <summary>Shows no page; keeps the URL. Navigate stands for the page following a link or a redirect.</summary>
    public class WebView : Android.Widget.FrameLayout
    {
        WebViewClient _client;
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new();
        public string Url { get; private set; }
        public void SetWebViewClient(WebViewClient client) => _client = client;
        public void LoadUrl(string url) => Url = url;
        public bool Navigate(string url)
        {
            if (_client?.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(url))) == true) return false;
            Url = url;
            return true;
        }
        sealed class Request : Java.Lang.Object, IWebResourceRequest { public Request(Android.Net.Uri url) { Url = url; } public Android.Net.Uri Url { get; } }
    }

    public sealed class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// Knows only these eleven extensions, so any other gives null, where Android's table
        /// covers many more.
        /// </summary>
        static readonly Dictionary<string, string> Types = new(StringComparer.OrdinalIgnoreCase)
        {
            ["pdf"] = "application/pdf", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif",
            ["txt"] = "text/plain", ["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ["mp4"] = "video/mp4"
        };
        public static MimeTypeMap Singleton { get; } = new();
        public static string GetFileExtensionFromUrl(string url)
        {
            var path = (url ?? "").Split('?', '#')[0];
            var dot = path.LastIndexOf('.');
            return dot < 0 || dot < path.LastIndexOf('/') ? "" : path[(dot + 1)..];
        }
        public string GetMimeTypeFromExtension(string extension) => Types.TryGetValue(extension ?? "", out var t) ? t : null;
    }
}

namespace AndroidX.AppCompat.Widget
{
    using Android.Widget;

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public void SetTitle(string title) => Title = title;
        public void SetTitle(int resId) => Title = Resources.GetString(resId);
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string QueryHint { get; set; }
        public string Query { get; private set; } = "";
        public bool Iconified { get; set; }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public void SetQuery(string query, bool submit)
        {
            if (Query != (query ?? "")) { Query = query ?? ""; QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query)); }
            // An empty query is submitted here too, where Android submits only a non-empty one.
            if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));
        }
        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }
        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : Android.Widget.FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Color CardBackgroundColor { get; private set; }
        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = color;
        public void SetCardBackgroundColor(int color) => CardBackgroundColor = new Color(color);
    }
}
