// Stand-in for the Android host (Mono.Android): the app's resources. The build compiles the app's
// Resources folder with aapt; the names and ids it gave (R.txt) and the compiled files are read
// from the app's folder, so layouts, ids, colours, dimensions and drawables resolve as on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace Android
{
    /// <summary>
    /// The framework's own resources that the app names.
    /// </summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 0x01020002;
            public const int Text1 = 0x01020014;
            public const int Home = 0x0102002c;
        }

        public static class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }

        public static class Color
        {
            public const int White = 0x0106000b;
        }

        public static class Attribute
        {
            public const int StateEnabled = 0x0101009e;
            public const int StatePressed = 0x010100a7;
            internal const int MaxWidth = 0x0101011f;
            internal const int MaxHeight = 0x01010120;
        }
    }
}

namespace Android.Content.Res
{
    [Flags]
    public enum ScreenLayout
    {
        SizeMask = 0x0f,
        SizeNormal = 0x02,
        SizeLarge = 0x03,
        LongMask = 0x30,
        LongYes = 0x20
    }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Fixed to a normal, long screen whatever the screen size.
        /// </summary>
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal | ScreenLayout.LongYes;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Graphics.Color defaultColor) { DefaultColor = defaultColor; }

        public Graphics.Color DefaultColor { get; }
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet _set;
        private readonly int[] _attrs;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _set = set;
            _attrs = attrs;
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            // Only maxWidth and maxHeight are read; any other attribute gives the default, where
            // Android resolves any dimension attribute.
            var name = _attrs[index] == Resource.Attribute.MaxWidth ? "maxWidth" : _attrs[index] == Resource.Attribute.MaxHeight ? "maxHeight" : null;
            var value = name == null ? null : _set?.GetAttributeValue(Resources.AndroidNamespace, name);
            return value == null ? defValue : Resources.ToPixels(value);
        }
    }

    public class Resources : Java.Lang.Object
    {
        internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        public const int ScreenWidth = 1080;
        public const int ScreenHeight = 1920;
        private const float Density = 3f;

        private static readonly Lazy<Table> Symbols = new Lazy<Table>(() => new Table());

        public Configuration Configuration { get; } = new Configuration();

        public int GetDimensionPixelSize(int id) => ToPixels(Symbols.Value.Values[Name(id)]);

        /// <summary>
        /// The package is ignored, and the lower-cased name is tried before the name as given;
        /// Android looks the name up exactly, in that package.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
            => Symbols.Value.Ids.TryGetValue((defType, name.ToLowerInvariant()), out var id) || Symbols.Value.Ids.TryGetValue((defType, name), out id) ? id : 0;

        internal static (string Type, string Name) Resolve(int id)
            => Symbols.Value.Names.TryGetValue(id, out var name) ? name : throw new NotFoundException($"Resource 0x{id:x8} not found");

        internal static string Name(int id) => Resolve(id).Name;

        internal static int Id(string type, string name)
            => Symbols.Value.Ids.TryGetValue((type, name), out var id) ? id : throw new NotFoundException($"Resource {type}/{name} not found");

        /// <summary>
        /// The compiled XML file of a layout or drawable.
        /// </summary>
        internal static XDocument File(int id)
        {
            var (type, name) = Resolve(id);
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "res", type, name + ".xml"));
        }

        internal static Graphics.Color Color(int id)
        {
            if (id == Android.Resource.Color.White) return Graphics.Color.White;
            return Graphics.Color.Parse(Symbols.Value.Values[Name(id)]);
        }

        internal static Graphics.Color Color(string value)
            => value.StartsWith("@color/") ? Graphics.Color.Parse(Symbols.Value.Values[value.Substring(7)]) : Graphics.Color.Parse(value);

        internal static int ToPixels(string value)
        {
            var number = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), CultureInfo.InvariantCulture);
            // Every unit but px is taken as dp at a fixed density of 3, and the result is cut off,
            // not rounded: "1.5dp" gives 4.5, so 4, where Android rounds to 5 and scales sp, pt,
            // mm and in by their own factors.
            return (int)(value.EndsWith("px") ? number : number * Density);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        /// <summary>
        /// aapt's R.txt ("int layout name 0x7f030000") and the values the app defines.
        /// </summary>
        private class Table
        {
            public readonly Dictionary<int, (string, string)> Names = new Dictionary<int, (string, string)>();
            public readonly Dictionary<(string, string), int> Ids = new Dictionary<(string, string), int>();
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            public Table()
            {
                foreach (var line in System.IO.File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "R.txt")))
                {
                    var parts = line.Split(' ');
                    if (parts[0] != "int") continue;
                    var id = Convert.ToInt32(parts[3], 16);
                    Names[id] = (parts[1], parts[2]);
                    Ids[(parts[1], parts[2])] = id;
                }
                foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "res", "values"), "*.xml"))
                {
                    foreach (var element in XDocument.Load(file).Root.Elements().Where(e => e.Name == "color" || e.Name == "dimen"))
                    {
                        Values[(string)element.Attribute("name")] = element.Value.Trim();
                    }
                }
            }
        }
    }
}
