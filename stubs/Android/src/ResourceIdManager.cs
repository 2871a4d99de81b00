// Stand-in for the resource side of Mono.Android (what aapt's R and the APK's resource table do): ids registered by the generated designers, files and values read from the app's Resources folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static readonly object Sync = new();
        static readonly Dictionary<(string, string), int> Ids = new();
        static readonly Dictionary<int, (string Type, string Name)> Names = new();
        static readonly List<string> Dirs = new();
        static Dictionary<(string, string), string> _values;
        static int _next = 0x7F7F0000;

        // Designer class name -> resource type as written in XML.
        static readonly Dictionary<string, string> Kinds = new()
        {
            ["Attribute"] = "attr", ["Animation"] = "anim", ["Animator"] = "animator", ["Array"] = "array", ["Boolean"] = "bool",
            ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font", ["Id"] = "id",
            ["Integer"] = "integer", ["Layout"] = "layout", ["Menu"] = "menu", ["Mipmap"] = "mipmap", ["Plurals"] = "plurals",
            ["Raw"] = "raw", ["String"] = "string", ["Style"] = "style", ["Xml"] = "xml", ["Navigation"] = "navigation", ["Transition"] = "transition"
        };

        /// <summary>Called by each generated designer: the app passes its ResourceConstant (whose ids win) and its Resources folders; a library passes null and its folders.</summary>
        public static void Register(Type resourceConstant, params string[] resourceDirs)
        {
            lock (Sync)
            {
                if (resourceConstant != null)
                {
                    foreach (var nested in resourceConstant.GetNestedTypes())
                        if (Kinds.TryGetValue(nested.Name, out var type))
                            foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                                Set(type, f.Name, (int)f.GetRawConstantValue());
                    Dirs.RemoveAll(resourceDirs.Contains);
                    Dirs.InsertRange(0, resourceDirs);
                }
                else Dirs.AddRange(resourceDirs.Where(d => !Dirs.Contains(d)));
                _values = null;
            }
        }
        static void Set(string type, string name, int id) { Ids[(type, name)] = id; Names[id] = (type, name); }

        /// <summary>The id of a named resource; names no designer registered get a fresh id.</summary>
        public static int Get(string type, string name)
        {
            lock (Sync)
            {
                if (Ids.TryGetValue((type, name), out var id)) return id;
                Set(type, name, id = _next++);
                return id;
            }
        }
        public static int TryGetId(string type, string name) { lock (Sync) return Ids.TryGetValue((type, name.Replace('.', '_')), out var id) ? id : 0; }
        public static string NameOf(int id) { lock (Sync) return Names.TryGetValue(id, out var n) ? n.Name : null; }
        public static string TypeOf(int id) { lock (Sync) return Names.TryGetValue(id, out var n) ? n.Type : null; }
        /// <summary>The Resources folders in lookup order (app first).</summary>
        public static IReadOnlyList<string> ResourceDirs { get { lock (Sync) return Dirs.ToList(); } }
        internal static IEnumerable<string> ProjectDirs => ResourceDirs.Select(System.IO.Path.GetDirectoryName);
        internal static XElement Manifest => ProjectDirs.Select(d => System.IO.Path.Combine(d, "AndroidManifest.xml")).Where(File.Exists).Select(p => XDocument.Load(p).Root).FirstOrDefault();

        /// <summary>The file of a file resource (layout, menu, drawable...), e.g. Resources/layout/main.xml; null if absent.</summary>
        public static string FindFile(int id)
        {
            if (TypeOf(id) is not string type) return null;
            var name = NameOf(id);
            foreach (var dir in ResourceDirs.Where(Directory.Exists))
                foreach (var sub in Directory.GetDirectories(dir).Where(s => { var n = System.IO.Path.GetFileName(s); return n == type || n.StartsWith(type + "-"); }).OrderBy(s => s.Length))
                    if (Directory.GetFiles(sub).FirstOrDefault(f => System.IO.Path.GetFileName(f).Split('.')[0].Replace('.', '_') == name) is string file) return file;
            return null;
        }
        public static XElement LoadXml(int id) => FindFile(id) is string f && f.EndsWith(".xml") ? XDocument.Load(f).Root : null;

        static Dictionary<(string, string), string> Values
        {
            get
            {
                lock (Sync)
                {
                    if (_values != null) return _values;
                    var values = new Dictionary<(string, string), string>();
                    foreach (var dir in Dirs.Select(d => System.IO.Path.Combine(d, "values")).Where(Directory.Exists))
                        foreach (var file in Directory.GetFiles(dir, "*.xml"))
                            foreach (var e in XDocument.Load(file).Root.Elements())
                            {
                                var name = e.Attribute("name")?.Value?.Replace('.', '_');
                                if (name == null) continue;
                                var type = e.Name.LocalName switch
                                {
                                    "item" => e.Attribute("type")?.Value ?? "",
                                    "string-array" or "integer-array" => "array",
                                    "declare-styleable" => "styleable",
                                    var t => t
                                };
                                var text = e.Name.LocalName is "style" or "string-array" or "integer-array" or "array"
                                    ? string.Join("\n", e.Elements().Select(i => i.Value)) : string.Concat(e.Nodes());
                                values.TryAdd((type, name), text.Trim());
                            }
                    return _values = values;
                }
            }
        }
        public static string ValueOf(string type, string name) => Values.TryGetValue((type, name), out var v) ? v : null;
        public static string ValueOf(int id) => TypeOf(id) is string t ? ValueOf(t, NameOf(id)) : null;

        static readonly Regex Ref = new(@"^[@?]\+?(?:(\w+):)?([\w]+)/([\w.]+)$");
        /// <summary>"@+id/name", "@string/x", "@android:id/home" → the id (0 for none).</summary>
        public static int ResolveReference(string value)
        {
            if (value == null || Ref.Match(value.Trim()) is not { Success: true } m) return 0;
            var (pkg, type, name) = (m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value.Replace('.', '_'));
            // Among framework references only android:id/home is known here. Every other @android:
            // reference gives 0, whereas on Android framework resources have ids of their own.
            if (pkg == "android") return type == "id" && name == "home" ? Resource.Id.Home : 0;
            return Get(type, name);
        }
        /// <summary>Follows @type/name references through the values.</summary>
        public static string ResolveValue(string value)
        {
            // Framework references are left unresolved, and following stops after ten hops.
            for (int i = 0; i < 10 && value != null && Ref.Match(value.Trim()) is { Success: true } m && m.Groups[1].Value != "android"; i++)
                value = ValueOf(m.Groups[2].Value, m.Groups[3].Value.Replace('.', '_'));
            return value;
        }
        /// <summary>Text as Android shows it: references resolved, escapes undone, quotes dropped.</summary>
        public static string ResolveText(string value)
        {
            value = ResolveValue(value);
            if (value == null) return null;
            if (value.Length > 1 && value[0] == '"' && value[^1] == '"') value = value[1..^1];
            return value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
        }
        public static Color ParseColor(string value)
        {
            var v = ResolveValue(value)?.Trim();
            // Android picks a color selector's item by view state. Here only the last item's color
            // attribute is read.
            if (v == null && Ref.Match(value ?? "") is { Success: true } m && m.Groups[2].Value == "color" && LoadXml(Get("color", m.Groups[3].Value)) is XElement sel)
                v = ResolveValue(sel.Elements().LastOrDefault()?.Attributes().FirstOrDefault(a => a.Name.LocalName == "color")?.Value);
            // A value that does not end up as a #-color gives Transparent rather than an error.
            return v != null && v.StartsWith("#") ? Color.ParseColor(v) : Color.Transparent;
        }
        public static float ParseDimension(string value, DisplayMetrics metrics)
        {
            var v = ResolveValue(value)?.Trim() ?? "0";
            // Android also accepts in and mm. Those units fail this pattern, so the method returns
            // 0.
            var m = Regex.Match(v, @"^(-?[\d.]+)\s*(dp|dip|sp|px|pt)?$");
            if (!m.Success) return 0;
            var n = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            return m.Groups[2].Value switch
            {
                "dp" or "dip" => TypedValue.ApplyDimension(ComplexUnitType.Dip, n, metrics),
                "sp" => TypedValue.ApplyDimension(ComplexUnitType.Sp, n, metrics),
                "pt" => TypedValue.ApplyDimension(ComplexUnitType.Pt, n, metrics),
                _ => n
            };
        }
        /// <summary>Java's String.format for the %s/%d/%1$s forms used in string resources.</summary>
        public static string FormatJava(string format, object[] args)
        {
            int next = 0;
            // Unlike Java's String.format, only the s, d, f, S and % conversions are handled.
            // Flags, width and precision are matched but dropped, so "%.2f" of 1.234 prints
            // Convert.ToString's full "1.234" in the current culture. A missing argument leaves
            // its specifier as written.
            return Regex.Replace(format, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.\d+)?([sdfS%])", m =>
            {
                if (m.Groups[2].Value == "%") return "%";
                var i = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                return i < args.Length ? Convert.ToString(args[i], CultureInfo.CurrentCulture) : m.Value;
            });
        }
    }
}
