// Stand-in for the Android support libraries v4, v7 appcompat and design: drawers, navigation views, the action bar and dialogs.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 0x800003;
        public const int End = 0x800005;
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        private readonly HashSet<int> open = new HashSet<int>();

        public interface IDrawerListener
        {
        }

        /// <summary>
        /// Ignores the listener, while the support library calls it as drawers slide, open and
        /// close.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener)
        {
        }

        /// <summary>
        /// Records the gravity whether or not the layout has a drawer there, while the support
        /// library animates an existing drawer open and throws if there is none.
        /// </summary>
        public void OpenDrawer(int gravity) => open.Add(gravity);

        public void CloseDrawer(int gravity) => open.Remove(gravity);

        public bool IsDrawerOpen(int drawerGravity) => open.Contains(drawerGravity);

        public bool IsDrawerOpen(Views.View drawer) => drawer.LayoutGravity == "start" ? IsDrawerOpen(V4.View.GravityCompat.Start)
            : drawer.LayoutGravity == "end" && IsDrawerOpen(V4.View.GravityCompat.End);
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>
        /// Ignores the toolbar and makes a new action bar on each call.
        /// </summary>
        public void SetSupportActionBar(V7.Widget.Toolbar toolbar)
        {
            SupportActionBar = new ActionBar();
        }
    }

    public class ActionBar
    {
        public bool IsShowing { get; private set; } = true;

        public void Hide() => IsShowing = false;
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
        }

        public void SyncState()
        {
        }
    }

    public class AlertDialog : Dialog
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new List<(string, int, EventHandler<DialogClickEventArgs>)>();

        public class Builder
        {
            private readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, -1, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, -2, handler));
                return this;
            }

            /// <summary>
            /// Gives back the same dialog on every call, while the support library builds a new
            /// dialog each time Create is called.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
    }
}

namespace Android.Support.Design.Widget
{
    public class FloatingActionButton : Views.View
    {
    }

    public class NavigationView : FrameLayout
    {
        private readonly List<Views.View> headers = new List<Views.View>();
        private readonly MenuBuilder menu = new MenuBuilder();

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public IMenu Menu => menu;

        public ColorStateList ItemIconTintList { get; set; }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => menu.Callback = listener.OnNavigationItemSelected;

        public void AddHeaderView(Views.View view) => headers.Add(view);

        public int HeaderCount => headers.Count;

        public Views.View GetHeaderView(int index) => headers[index];
    }
}
