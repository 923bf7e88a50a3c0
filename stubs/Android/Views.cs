// Stand-in for Mono.Android's views, menus, text spans, colours and addresses (Android.Views, Android.Widget, Android.Text, Java.Lang).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.Design.Widget;
using Java.Lang;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public int Id { get; set; }

        internal string LayoutGravity { get; set; }

        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void SetFitsSystemWindows(bool fitSystemWindows)
        {
        }

        /// <summary>
        /// Both calls are ignored here, while on Android they change how the view takes system
        /// window insets and what its background is.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        /// <summary>
        /// Always reports success, while Android returns false for a view that cannot take focus.
        /// </summary>
        public bool RequestFocus() => true;

        public virtual View FindViewById(int id) => id == Id ? this : null;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public void AddView(View child) => children.Add(child);

        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }

    // Builds a layout's views by their tags' class names, as Android inflates a layout resource.
    public static class LayoutInflater
    {
        private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        private static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";

        internal static View Inflate(Resources resources, XElement element)
        {
            var name = element.Name.LocalName;
            var typeName = name == "View" ? "Android.Views.View" : !name.Contains('.') ? "Android.Widget." + name
                : string.Join(".", name.Replace("com.google.", "").Split('.').Select(p => char.ToUpper(p[0]) + p.Substring(1)));
            // Only id, layout_gravity, app:menu and headerLayout are read. All other attributes
            // are ignored, and an unknown tag throws InvalidOperationException, while Android
            // throws InflateException.
            var type = typeof(View).Assembly.GetType(typeName) ?? throw new InvalidOperationException("Binary XML file: Error inflating class " + name);
            var view = (View)Activator.CreateInstance(type);
            view.Id = Reference(resources, (string)element.Attribute(Android + "id"));
            view.LayoutGravity = (string)element.Attribute(Android + "layout_gravity");
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Inflate(resources, child));
                }
            }
            if (view is NavigationView navigation)
            {
                var menu = (string)element.Attribute(App + "menu");
                foreach (var item in menu == null ? Enumerable.Empty<XElement>() : resources.GetXml("menu", Reference(resources, menu)).Root.Descendants("item"))
                {
                    navigation.Menu.Add(0, Reference(resources, (string)item.Attribute(Android + "id")), 0, (string)item.Attribute(Android + "title"));
                }
                var header = (string)element.Attribute(App + "headerLayout");
                if (header != null)
                {
                    navigation.AddHeaderView(Inflate(resources, resources.GetXml("layout", Reference(resources, header)).Root));
                }
            }
            return view;
        }

        // "@+id/name", "@menu/name": the id of the named resource, 0 for none.
        private static int Reference(Resources resources, string reference)
        {
            var parts = reference?.TrimStart('@', '+').Split('/');
            return parts == null ? 0 : resources.GetIdentifier(parts[1], parts[0], null);
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x400
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Flags = (Flags & ~mask) | (flags & mask);
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        ICharSequence TitleFormatted { get; }
        IMenuItem SetTitle(ICharSequence title);
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
        int Size();
        IMenuItem GetItem(int index);
        bool PerformIdentifierAction(int id, int flags);
    }

    internal class MenuBuilder : IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();

        internal Func<IMenuItem, bool> Callback { get; set; }

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        /// <summary>
        /// Ignores groupId and order, so items keep the order in which they were added, while
        /// Android sorts them by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, new Text.SpannableString(title));
            items.Add(item);
            return item;
        }

        public void Clear() => items.Clear();

        public int Size() => items.Count;

        public IMenuItem GetItem(int index) => items[index];

        public bool PerformIdentifierAction(int id, int flags)
        {
            var item = items.FirstOrDefault(i => i.ItemId == id);
            return item != null && Callback != null && Callback(item);
        }

        private class MenuItem : IMenuItem
        {
            public MenuItem(int itemId, ICharSequence title)
            {
                ItemId = itemId;
                TitleFormatted = title;
            }

            public int ItemId { get; }
            public ICharSequence TitleFormatted { get; private set; }

            public IMenuItem SetTitle(ICharSequence title)
            {
                TitleFormatted = title;
                return this;
            }
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : Views.ViewGroup
    {
    }

    // Keeps the address that it is given and whether it plays; it fetches nothing.
    public class VideoView : Views.View
    {
        public Net.Uri VideoUri { get; private set; }
        public bool IsPlaying { get; private set; }

        public void SetVideoURI(Net.Uri uri) => VideoUri = uri;

        public void Start() => IsPlaying = true;

        public void Pause() => IsPlaying = false;
    }
}

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    public class SpannableString : Java.Lang.Object, ICharSequence
    {
        private readonly string text;

        public SpannableString(string source)
        {
            text = source;
        }

        public List<Java.Lang.Object> Spans { get; } = new List<Java.Lang.Object>();

        public int Length() => text.Length;

        /// <summary>
        /// Only records the span and ignores its range and flags, while Android applies it to the
        /// characters from start to end.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add(what);

        public override string ToString() => text;
    }
}

namespace Android.Text.Style
{
    public class RelativeSizeSpan : Java.Lang.Object
    {
        public RelativeSizeSpan(float proportion)
        {
            SizeChange = proportion;
        }

        public float SizeChange { get; }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Transparent => new Color();
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Keeps the string without parsing or checking it, while Android's Uri.Parse splits it
        /// into scheme, authority and path.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Java.Lang
{
    public class Object
    {
    }

    public interface ICharSequence
    {
    }
}
