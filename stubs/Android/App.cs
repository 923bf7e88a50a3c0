// Stand-in for Mono.Android's activities, intents, resources and dialogs (Android.App, Android.Content, Android.OS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
    }

    public class Activity : Context
    {
        private View content;

        public Window Window { get; } = new Window();

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        /// <summary>
        /// Only takes the activity out of Task, while Android's Finish goes on to pause, stop and
        /// destroy it.
        /// </summary>
        public void Finish()
        {
            Instrumentation.Task.Remove(this);
        }

        public void SetContentView(int layoutResID)
        {
            content = LayoutInflater.Inflate(Resources, Resources.GetXml("layout", layoutResID).Root);
        }

        public View FindViewById(int id) => content?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// Runs the action at once on the calling thread, under a lock, while Android posts it to
        /// the UI thread's queue unless the caller is already on that thread.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            lock (Instrumentation.UiThread)
            {
                action();
            }
        }

        /// <summary>
        /// A view intent only records its address here instead of opening a browser. A NoHistory
        /// activity finishes itself here before the next activity starts, and that activity is
        /// created before this call returns, while Android starts it later.
        /// </summary>
        public override void StartActivity(Intent intent)
        {
            if (intent.Action == Intent.ActionView)
            {
                Instrumentation.BrowserPage = intent.Data.ToString();
                return;
            }
            if (GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
            {
                Finish();
            }
            Instrumentation.StartActivity(intent.Component);
        }
    }

    // What the phone does to the app: its task of activities, its UI thread, its browser.
    public static class Instrumentation
    {
        public static readonly List<Activity> Task = new List<Activity>();
        public static readonly object UiThread = new object();
        public static string BrowserPage;

        /// <summary>
        /// The activity that was on top is not paused here, while Android pauses it when a new
        /// activity comes to the front.
        /// </summary>
        public static void StartActivity(Type type)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            Task.Add(activity);
            activity.OnCreate(null);
            if (Task.LastOrDefault() == activity)
            {
                activity.OnResume();
            }
        }

        public static void CallActivityOnPause(Activity activity) => activity.OnPause();

        public static void CallActivityOnResume(Activity activity) => activity.OnResume();
    }

    public class Dialog : Java.Lang.Object, Content.IDialogInterface
    {
        public static readonly List<Dialog> Showing = new List<Dialog>();

        public void Show() => Showing.Add(this);

        public void Dismiss() => Showing.Remove(this);
    }
}

namespace Android.Content
{
    public interface IDialogInterface
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public abstract class Context : Java.Lang.Object
    {
        private Resources resources;

        public Resources Resources => resources ??= new Resources(GetType().Assembly);

        public string GetString(int resId) => Resources.GetString(resId);

        public abstract void StartActivity(Intent intent);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// Ignores the context, while Android's Intent takes its package name from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }
        public Type Component { get; }
        public Net.Uri Data { get; private set; }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0
    }
}

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
    }

    // The app's resources: the ids of its Resource class and the files of its Resources folder beside the build output.
    public class Resources
    {
        private readonly Type resource;

        public Resources(Assembly app)
        {
            resource = app.GetTypes().Single(t => t.Name == "Resource" && !t.IsNested);
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var field = resource.GetNestedType(char.ToUpper(defType[0]) + defType.Substring(1))?.GetField(name);
            return field == null ? 0 : (int)field.GetRawConstantValue();
        }

        public string GetResourceEntryName(int resid)
        {
            var field = resource.GetNestedTypes().SelectMany(t => t.GetFields()).FirstOrDefault(f => (int)f.GetRawConstantValue() == resid);
            return field?.Name ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
        }

        public string GetString(int id)
        {
            var name = GetResourceEntryName(id);
            var text = XDocument.Load(FilePath("values", "strings")).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name);
            return text?.Value ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        internal XDocument GetXml(string folder, int id) => XDocument.Load(FilePath(folder, GetResourceEntryName(id)));

        private static string FilePath(string folder, string name) => Path.Combine(AppContext.BaseDirectory, "Resources", folder, name + ".xml");

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
