// Stand-in for Android's LayoutInflater (Mono.Android): builds views from the app's Resources/layout XML, keeps every attribute on the view and lets a factory take over view creation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public LayoutInflater(Context context) { Context = context ?? Device.CurrentContext; }
        protected LayoutInflater(LayoutInflater original, Context newContext) : this(newContext) { Factory2 = original.Factory2; }
        public Context Context { get; }

        /// <summary>Per-inflater view factory (tried first); returning null lets the next one try.</summary>
        public IFactory2 Factory2 { get; set; }
        /// <summary>App-wide view factory (tried after Factory2): (parent, element name, context, attributes) → view or null.</summary>
        public static Func<View, string, Context, IAttributeSet, View> ViewFactory { get; set; }
        /// <summary>Raised for each inflated view after its standard attributes are applied, before its children are added.</summary>
        public static event Action<View, IAttributeSet> ViewInflated;

        public static LayoutInflater From(Context context) => context is Activity a ? a.LayoutInflater : new LayoutInflater(context);
        public virtual LayoutInflater CloneInContext(Context newContext) => new(this, newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceIdManager.LoadXml(resource)
                ?? throw new Resources.NotFoundException($"layout/{ResourceIdManager.NameOf(resource) ?? resource.ToString()} (no such file under {string.Join(", ", ResourceIdManager.ResourceDirs)})");
            return Inflate(xml, root, attachToRoot);
        }

        View Inflate(XElement e, ViewGroup root, bool attachToRoot)
        {
            if (e.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(e, root);
                return root;
            }
            var view = CreateViewFromTag(root, e);
            var lp = LayoutParamsFor(root, view.Attributes);
            InflateChildren(e, view as ViewGroup);
            view.FinishInflate();
            if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
            view.LayoutParameters = lp;
            return view;
        }

        void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var c in parentElement.Elements())
            {
                switch (c.Name.LocalName)
                {
                    case "requestFocus": parent?.RequestFocus(); break;
                    case "include":
                        var layout = ResourceIdManager.LoadXml(ResourceIdManager.ResolveReference(c.Attribute("layout")?.Value))
                            ?? throw new Resources.NotFoundException("include " + c.Attribute("layout")?.Value);
                        var count = parent.ChildCount;
                        Inflate(layout, parent, true);
                        if (layout.Name.LocalName != "merge" && parent.GetChildAt(count) is View included)
                        {
                            if (c.Attribute(XName.Get("id", AndroidNs)) is XAttribute id) included.Id = ResourceIdManager.ResolveReference(id.Value);
                            if (c.Attribute(XName.Get("visibility", AndroidNs)) is XAttribute vis) included.Visibility = ParseVisibility(vis.Value);
                        }
                        break;
                    default:
                        if (parent == null) throw new Android.Views.InflateException($"<{c.Name.LocalName}> inside <{parentElement.Name.LocalName}>, which is not a ViewGroup");
                        Inflate(c, parent, true);
                        break;
                }
            }
        }

        View CreateViewFromTag(View parent, XElement e)
        {
            var name = e.Name.LocalName switch
            {
                "view" => e.Attribute("class")?.Value,
                "fragment" => typeof(AndroidX.Fragment.App.FragmentContainerView).FullName,
                var n => n
            };
            var attrs = new XmlAttributeSet(
                e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToDictionary(
                    a => a.Name.Namespace == XNamespace.None ? a.Name.LocalName : $"{e.GetPrefixOfNamespace(a.Name.Namespace) ?? a.Name.NamespaceName}:{a.Name.LocalName}",
                    a => a.Value),
                e.AncestorsAndSelf().SelectMany(x => x.Attributes()).Where(a => a.IsNamespaceDeclaration)
                    .GroupBy(a => a.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value));
            var view = OnCreateView(parent, name, Context, attrs)
                ?? throw new Android.Views.InflateException($"Binary XML: error inflating class {name}");
            view.Attributes = attrs;
            ApplyAttributes(view, e);
            OnViewInflated(view, attrs);
            return view;
        }

        /// <summary>Makes the view for one layout element: Factory2, then ViewFactory, then the class the name stands for.</summary>
        protected virtual View OnCreateView(View parent, string name, Context context, IAttributeSet attrs) =>
            Factory2?.OnCreateView(parent, name, context, attrs) ?? ViewFactory?.Invoke(parent, name, context, attrs) ?? Instantiate(name, context, attrs);
        protected virtual void OnViewInflated(View view, IAttributeSet attrs) => ViewInflated?.Invoke(view, attrs);

        static readonly object Sync = new();
        static Dictionary<string, Type> _types;
        static readonly (string Java, string Net)[] Packages =
        {
            ("com.google.android.material.", "Google.Android.Material."), ("com.google.android.gms.", "Android.Gms."),
            ("de.hdodenhof.circleimageview.", "Refractored.Controls."), ("com.github.chrisbanes.photoview.", "ImageViews.Photo."),
            ("android.support.v7.widget.", "AndroidX.AppCompat.Widget.")
        };
        static LayoutInflater() => AppDomain.CurrentDomain.AssemblyLoad += (_, _) => { lock (Sync) _types = null; };

        /// <summary>
        /// The class a layout element or android:name names: a short widget name (TextView), a Java name
        /// (androidx.recyclerview.widget.RecyclerView), or a .NET name in any case (selrerix.hunt.droid.views.DataPanelView).
        /// </summary>
        public static Type ResolveClass(string name)
        {
            Dictionary<string, Type> types;
            lock (Sync)
                types = _types ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetExportedTypes(); } catch (Exception) { return Type.EmptyTypes; } })
                    .Where(t => typeof(View).IsAssignableFrom(t) || typeof(AndroidX.Fragment.App.Fragment).IsAssignableFrom(t))
                    .GroupBy(t => t.FullName.Replace('+', '.').ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
            var candidates = name.Contains('.')
                ? new[] { Packages.Where(p => name.StartsWith(p.Java)).Select(p => p.Net + name[p.Java.Length..]).FirstOrDefault() ?? name }
                : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
            foreach (var c in candidates)
                if (types.TryGetValue(c.ToLowerInvariant(), out var t)) return t;
            var simple = name[(name.LastIndexOf('.') + 1)..];
            var bySimple = types.Values.Where(t => t.Name == simple).ToList();
            return bySimple.Count == 1 ? bySimple[0] : null;
        }

        public static View Instantiate(string name, Context context, IAttributeSet attrs)
        {
            var type = ResolveClass(name);
            if (type == null)
            {
                // An unknown element still becomes a view of the nearest kind, so the screen keeps its ids and text.
                var simple = name[(name.LastIndexOf('.') + 1)..];
                type = new[] { typeof(EditText), typeof(TextView), typeof(ImageButton), typeof(Button), typeof(ImageView), typeof(CheckBox), typeof(Switch),
                        typeof(AndroidX.RecyclerView.Widget.RecyclerView), typeof(ProgressBar), typeof(ScrollView) }
                    .FirstOrDefault(t => simple.EndsWith(t.Name)) ?? typeof(FrameLayout);
                Log.Warn("LayoutInflater", $"Unknown view class {name}; using {type.Name}");
            }
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                return ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException ex) { throw new Android.Views.InflateException($"Binary XML: error inflating class {type.FullName}: {ex.InnerException?.Message}", ex.InnerException); }
        }

        static ViewGroup.LayoutParams LayoutParamsFor(ViewGroup parent, IAttributeSet a)
        {
            int Size(string v) => v switch
            {
                null => ViewGroup.LayoutParams.WrapContent,
                "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
                "wrap_content" => ViewGroup.LayoutParams.WrapContent,
                _ => (int)ResourceIdManager.ParseDimension(v, Resources.System.DisplayMetrics)
            };
            var (w, h) = (Size(a.GetAttributeValue(AndroidNs, "layout_width")), Size(a.GetAttributeValue(AndroidNs, "layout_height")));
            ViewGroup.MarginLayoutParams lp = parent switch
            {
                LinearLayout => new LinearLayout.LayoutParams(w, h, float.TryParse(a.GetAttributeValue(AndroidNs, "layout_weight"), NumberStyles.Float, CultureInfo.InvariantCulture, out var wt) ? wt : 0),
                RelativeLayout => new RelativeLayout.LayoutParams(w, h),
                FrameLayout => new FrameLayout.LayoutParams(w, h),
                _ => new ViewGroup.MarginLayoutParams(w, h)
            };
            int M(string n, string all) => a.GetAttributeValue(AndroidNs, n) is string v ? Size(v) : all is string m ? Size(m) : 0;
            var margin = a.GetAttributeValue(AndroidNs, "layout_margin");
            lp.SetMargins(M("layout_marginStart", null) is var s && s != 0 ? s : M("layout_marginLeft", margin), M("layout_marginTop", margin),
                M("layout_marginEnd", null) is var e && e != 0 ? e : M("layout_marginRight", margin), M("layout_marginBottom", margin));
            return lp;
        }

        static ViewStates ParseVisibility(string v) => v switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };

        static readonly Dictionary<string, InputTypes> InputTypeNames = new()
        {
            ["text"] = InputTypes.ClassText, ["number"] = InputTypes.ClassNumber, ["phone"] = InputTypes.ClassPhone,
            ["numberDecimal"] = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal, ["textUri"] = InputTypes.ClassText | InputTypes.TextVariationUri,
            ["textEmailAddress"] = InputTypes.ClassText | InputTypes.TextVariationEmailAddress, ["textPersonName"] = InputTypes.ClassText | InputTypes.TextVariationPersonName,
            ["textPassword"] = InputTypes.ClassText | InputTypes.TextVariationPassword, ["textVisiblePassword"] = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword,
            ["textCapSentences"] = InputTypes.ClassText | InputTypes.TextFlagCapSentences, ["textMultiLine"] = InputTypes.ClassText | InputTypes.TextFlagMultiLine,
            ["textShortMessage"] = InputTypes.ClassText | InputTypes.TextVariationShortMessage
        };

        /// <summary>The android: attributes a plain view understands; everything else stays in view.Attributes for others to read.</summary>
        static void ApplyAttributes(View view, XElement e)
        {
            foreach (var a in e.Attributes().Where(a => a.Name.NamespaceName == AndroidNs || (e.Name.LocalName == "fragment" && a.Name.LocalName is "class" or "tag")))
            {
                var v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": view.Id = ResourceIdManager.ResolveReference(v); break;
                    case "tag": view.Tag = ResourceIdManager.ResolveText(v); break;
                    case "visibility": view.Visibility = ParseVisibility(v); break;
                    case "enabled": view.Enabled = v != "false"; break;
                    case "clickable": view.Clickable = v == "true"; break;
                    case "focusable": view.Focusable = v != "false"; break;
                    case "alpha": view.Alpha = float.Parse(ResourceIdManager.ResolveValue(v), CultureInfo.InvariantCulture); break;
                    case "background":
                        if (v.StartsWith("#")) view.SetBackgroundColor(Color.ParseColor(v)); else view.SetBackgroundResource(ResourceIdManager.ResolveReference(v));
                        break;
                    case "text" when view is TextView t: t.Text = ResourceIdManager.ResolveText(v); break;
                    case "hint" when view is TextView t: t.Hint = ResourceIdManager.ResolveText(v); break;
                    case "textColor" when view is TextView t: t.SetTextColor(ResourceIdManager.ParseColor(v)); break;
                    case "textSize" when view is TextView t: t.TextSize = ResourceIdManager.ParseDimension(v, new DisplayMetrics { Density = 1, ScaledDensity = 1 }); break;
                    case "inputType" when view is TextView t:
                        t.InputType = v.Split('|').Aggregate(InputTypes.Null, (acc, n) => acc | (InputTypeNames.TryGetValue(n.Trim(), out var it) ? it : 0));
                        break;
                    case "imeOptions" when view is TextView t && Enum.TryParse<ImeAction>(v.Replace("action", ""), true, out var ime): t.ImeOptions = ime; break;
                    case "checked" when view is CompoundButton c: c.Checked = v == "true"; break;
                    case "src" when view is ImageView i: if (v.StartsWith("#")) i.SetImageDrawable(new ColorDrawable(Color.ParseColor(v))); else i.SetImageResource(ResourceIdManager.ResolveReference(v)); break;
                    case "orientation" when view is LinearLayout l: l.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal; break;
                    case "name" or "class" when view is AndroidX.Fragment.App.FragmentContainerView f: f.FragmentClass = v; break;
                }
            }
        }

        public interface IFactory2 : IJavaObject { View OnCreateView(View parent, string name, Context context, IAttributeSet attrs); }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message + (inner == null ? "" : " → " + inner)) { }
    }
}
