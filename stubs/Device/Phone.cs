// Stand-in for the phone: it launches rutv, does what a person does to it and says what the screen shows.
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

namespace Device
{
    public sealed class Phone : IDisposable
    {
        public Phone(string schedulePath)
        {
            Site = new Debilizator(schedulePath);
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Site.Port);
            Instrumentation.Task.Clear();
            Instrumentation.BrowserPage = null;
            Dialog.Showing.Clear();
        }

        public Debilizator Site { get; }

        public Activity Front => Instrumentation.Task.LastOrDefault();

        public void Dispose() => Site.Dispose();

        // Opens the app's launcher activity, as the home screen does.
        public string Launch()
        {
            // On Android the launcher is the activity whose manifest entry carries the MAIN and
            // LAUNCHER intent filter that MainLauncher = true generates; here it is found by
            // reflection, and Single throws unless exactly one activity type is marked so.
            var launcher = typeof(rutv.MainActivity).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            lock (Instrumentation.UiThread)
            {
                Instrumentation.StartActivity(launcher);
            }
            return Screen();
        }

        // One user action: tap NAME, button TEXT, back, pause or resume; then the screen.
        public string Do(string action)
        {
            var words = action.Trim().Split(' ', 2);
            var said = "";
            lock (Instrumentation.UiThread)
            {
                if (Front == null)
                {
                    said = "the app is not open";
                }
                else if (words[0] == "tap" && words.Length == 2)
                {
                    said = Tap(words[1]) ? "" : "no " + words[1] + " on the screen";
                }
                else if (words[0] == "button" && words.Length == 2)
                {
                    var dialog = Dialog.Showing.LastOrDefault() as AlertDialog;
                    var button = dialog?.Buttons.Find(b => b.Text == words[1]) ?? default;
                    if (button.Text == null)
                    {
                        said = "no button " + words[1] + " on the screen";
                    }
                    else
                    {
                        button.Handler(dialog, new Android.Content.DialogClickEventArgs(button.Which));
                        dialog.Dismiss();
                    }
                }
                else if (action == "back")
                {
                    Front.OnBackPressed();
                }
                else if (action == "pause")
                {
                    Instrumentation.CallActivityOnPause(Front);
                }
                else if (action == "resume")
                {
                    Instrumentation.CallActivityOnResume(Front);
                }
                else
                {
                    said = "unknown action: " + action;
                }
            }
            return said == "" ? Screen() : said + "\n" + Screen();
        }

        private bool Tap(string name)
        {
            var id = Front.Resources.GetIdentifier(name, "id", null);
            var view = id == 0 ? null : Front.FindViewById(id);
            if (view != null)
            {
                view.PerformClick();
                return true;
            }
            return id != 0 && Drawers().Any(d => d.Open && d.Navigation.Menu.PerformIdentifierAction(id, 0));
        }

        // The navigation views of the activity's drawer layout, and whether each is open.
        private (NavigationView Navigation, bool Open)[] Drawers()
        {
            var content = Front.FindViewById(Front.Resources.GetIdentifier("drawer_layout", "id", null)) as DrawerLayout;
            return content == null ? new (NavigationView, bool)[0]
                : Enumerable.Range(0, content.ChildCount).Select(content.GetChildAt).OfType<NavigationView>().Select(n => (n, content.IsDrawerOpen(n))).ToArray();
        }

        public string Screen()
        {
            var screen = new StringBuilder();
            if (Front == null)
            {
                return "rutv has closed\n";
            }
            var attribute = Front.GetType().GetCustomAttribute<ActivityAttribute>();
            screen.Append("[" + Front.GetType().Name + "] " + attribute.ScreenOrientation.ToString().ToLower()
                + (Front.Window.Flags.HasFlag(WindowManagerFlags.Fullscreen) ? ", full screen" : "") + "\n");
            var video = Front.FindViewById<VideoView>(Front.Resources.GetIdentifier("videoView1", "id", null));
            if (video != null)
            {
                screen.Append("video: " + video.VideoUri + (video.IsPlaying ? " (playing)" : " (paused)") + "\n");
            }
            foreach (var (navigation, open) in Drawers())
            {
                var banner = navigation.HeaderCount > 0 ? navigation.GetHeaderView(0) as AdView : null;
                if (banner != null)
                {
                    screen.Append("banner ad: requested " + banner.Requests + " times\n");
                }
                screen.Append("drawer " + Front.Resources.GetResourceEntryName(navigation.Id) + ": " + (open ? "open" : "closed") + "\n");
                for (var i = 0; open && i < navigation.Menu.Size(); i++)
                {
                    var item = navigation.Menu.GetItem(i);
                    var size = (item.TitleFormatted as SpannableString)?.Spans.OfType<RelativeSizeSpan>().LastOrDefault()?.SizeChange;
                    screen.Append("  " + item.TitleFormatted + (item.ItemId == 0 ? "" : " [" + Front.Resources.GetResourceEntryName(item.ItemId) + "]")
                        + (size == null ? "" : " (text size " + size + ")") + "\n");
                }
            }
            var rewarded = (RewardedVideoAd)MobileAds.GetRewardedVideoAdInstance(Front);
            screen.Append("rewarded ad: " + (rewarded.IsLoaded ? "loaded" : "not loaded") + ", shown " + rewarded.Shown + " times\n");
            if (Dialog.Showing.LastOrDefault() is AlertDialog dialog)
            {
                screen.Append("dialog: " + dialog.Title + "\n  " + dialog.Message + "\n  " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.Text + "]")) + "\n");
            }
            if (Instrumentation.BrowserPage != null)
            {
                screen.Append("browser: " + Instrumentation.BrowserPage + "\n");
            }
            return screen.ToString();
        }
    }
}
