// Stand-in for the Android host (Mono.Android): builds a view tree from a compiled layout file,
// with the view classes the tags name (the app's own views by their registered or .NET name) and
// the attributes the app's views read (id, text, visibility, enabled, src, orientation).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    internal static class LayoutBuilder
    {
        private static readonly XNamespace AndroidNs = Content.Res.Resources.AndroidNamespace;
        private static readonly ConcurrentDictionary<string, Type> Types = new ConcurrentDictionary<string, Type>();

        public static View Build(Context context, XElement element)
        {
            var type = Types.GetOrAdd(element.Name.LocalName, Find);
            var view = (View)Activator.CreateInstance(type, context, new AttributeSet(element));

            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null) view.Id = Content.Res.Resources.Id("id", id.Substring(id.IndexOf('/') + 1));
            var visibility = (string)element.Attribute(AndroidNs + "visibility");
            if (visibility != null) view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            var enabled = (string)element.Attribute(AndroidNs + "enabled");
            if (enabled != null) view.Enabled = bool.Parse(enabled);
            if (view is TextView text && element.Attribute(AndroidNs + "text") != null) text.Text = (string)element.Attribute(AndroidNs + "text");
            var src = (string)element.Attribute(AndroidNs + "src");
            if (view is ImageView image && src != null) image.SetImageResource(Content.Res.Resources.Id("drawable", src.Substring(src.IndexOf('/') + 1)));
            if (view is LinearLayout linear && (string)element.Attribute(AndroidNs + "orientation") == "horizontal") linear.Orientation = Orientation.Horizontal;

            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements()) group.AddView(Build(context, child));
            }
            return view;
        }

        /// <summary>
        /// A framework widget by its short name, a support widget by its Java name, or one of the
        /// app's views by the name it is registered under or its .NET name.
        /// </summary>
        private static Type Find(string tag)
        {
            var name = tag.Contains('.') ? tag : (tag == "View" ? "Android.Views.View" : "Android.Widget." + tag);
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t));
            return types.FirstOrDefault(t => t.FullName == name)
                ?? types.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                ?? types.FirstOrDefault(t => t.GetCustomAttributes(typeof(Runtime.RegisterAttribute), false).Cast<Runtime.RegisterAttribute>().Any(r => r.Name == tag))
                ?? throw new InvalidOperationException($"No view class for <{tag}>");
        }

        private class AttributeSet : IAttributeSet
        {
            private readonly XElement _element;

            public AttributeSet(XElement element) { _element = element; }

            public string GetAttributeValue(string namespaceUri, string name) => (string)_element.Attribute(XName.Get(name, namespaceUri ?? string.Empty));
        }
    }
}
