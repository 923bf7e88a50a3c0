/*
 * Runs a full-screen, landscape live-TV player that streams HLS playlists into a VideoView and
 * lists up to five upcoming programmes in a second navigation drawer. On start it downloads a
 * listing page and reads a session value from its cookies (GetSSID). It builds the first stream
 * address from that value, starts playback, and scrapes the programme guide (GetEPG). Each item in
 * the channel drawer stores a playlist address in the shared uri field and replays it through
 * PlayNOW. It then either rescrapes the guide for a heading held in epgChannel or shows a
 * placeholder through NoEPG. Banner, interstitial and rewarded ads are set up alongside, and a
 * timer reloads the banner ads every 194 seconds on the UI thread; ID must be set by GetSSID
 * before any address that embeds it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Android.Text;
using Android.Text.Style;
using Timer = System.Timers.Timer;
using System.Threading;



using rutv.Helpers;


using Exception = System.Exception;
using System.Text.RegularExpressions;
using DialogInterface = Android.Content.IDialogInterface;
using Android.Graphics;

namespace rutv
{
    /// <summary>
    /// MainLauncher is false, so Android does not list this activity as the app's entry point, and
    /// ScreenOrientation pins it to landscape whatever the device rotation.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = false, ScreenOrientation = ScreenOrientation.Landscape)]
    public class MainActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread. That is
        /// why OnTimedEvent marshals its work back through RunOnUiThread. CountDown stops and
        /// replaces this instance on every call.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Programme titles for the guide drawer, filled in page order. GetEPG resets all five to
        /// "" first and treats an empty string as a free slot.
        /// </summary>
        public string epgText1 = "";
        public string epgText2 = "";
        public string epgText3 = "";
        public string epgText4 = "";
        public string epgText5 = "";
        /// <summary>
        /// Start times paired with epgText1..5 by position only: time N goes with title N because
        /// both are the Nth match in the same table.
        /// </summary>
        public string epgTime1 = "";
        public string epgTime2 = "";
        public string epgTime3 = "";
        public string epgTime4 = "";
        public string epgTime5 = "";

        /// <summary>
        /// Heading text searched for in the scraped page. Its default matches the stream number 3
        /// that OnCreate opens, the same pair the nav_rossija1 branch sets.
        /// </summary>
        public string epgChannel = "Россия 1";
        /// <summary>
        /// Cookies from the last GetSSID call, each stored as "name value" in the order the cookie
        /// container returned them. It is rebuilt from empty on every call, so indexes do not carry
        /// over between calls.
        /// </summary>
        List<string> mList;
        /// <summary>
        /// Session value cut from the sixth cookie. It stays null until a GetSSID call succeeds,
        /// and a null concatenates as empty text, leaving an empty segment in the stream path.
        /// </summary>
        string ID;
        /// <summary>
        /// Address of the stream to play. Every menu branch assigns it before calling PlayNOW,
        /// which reads it.
        /// </summary>
        Android.Net.Uri uri;

        /// <summary>
        /// Rewarded-ad instance created once in OnCreate. It must exist before loadRewardedVideoAd
        /// or the reklama menu item touch it, or they would throw a null reference.
        /// </summary>
        private IRewardedVideoAd mRewardedVideoAd;


        /// <summary>
        /// Order matters here. Layout comes before any view lookup, the drawers and listeners are
        /// wired next, and the first-run notice follows. Ads are then prepared, and GetSSID runs
        /// before the first stream address is built, because that address embeds ID.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FindViewById only finds views after the layout is set; called earlier, every lookup
            // below would return null.
            SetContentView(Resource.Layout.activity_main);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            // The Fullscreen window flag hides the status bar so the video can use the whole
            // screen.
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

            FloatingActionButton leftFab = FindViewById<FloatingActionButton>(Resource.Id.fab);
            FloatingActionButton rightFab = FindViewById<FloatingActionButton>(Resource.Id.fab2);
            // Two floating buttons take over opening the drawers: the left one opens the
            // start-edge drawer, the right one the end-edge drawer.
            leftFab.Click += FabOnClick;
            rightFab.Click += FabOnClick2;

            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // The toggle ties the toolbar's navigation icon to the drawer's open/close state.
            // SyncState aligns the icon with whatever state the drawer is in right now.
            ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, drawer, toolbar, Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
            drawer.AddDrawerListener(toggle);
            toggle.SyncState();

            NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            // A null tint list keeps each menu icon's own colours; otherwise the navigation view
            // would tint them all with one colour.
            navigationView.ItemIconTintList = null;
            // Taps in the channel drawer are routed to OnNavigationItemSelected on this activity.
            navigationView.SetNavigationItemSelectedListener(this);


            // The toolbar is registered as the action bar and then hidden. The floating buttons,
            // not the toolbar, are what the user sees for opening the drawers.
            SupportActionBar.Hide();

            // The stored setting is flipped to "no" before the dialog is shown. The notice
            // therefore appears once for a given stored value, whichever button the user presses,
            // or even if the dialog is dismissed.
            if (IsFirstTime == "yes")
            {
                IsFirstTime = "no";
                Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                alert.SetTitle("Cookies");
                alert.SetMessage("Используя эту Программу, Вы даете свое согласие на использование файлов cookie. Это необходимо для нормального функционирования. Статистика использования отправляется в Google.");
                // The OK handler is empty; the dialog still closes on press.
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                });
                // The second button hands a VIEW intent to whatever app handles web addresses, so
                // the page opens outside this activity.
                alert.SetNegativeButton("Подробнее", (senderAlert, args) =>
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse("https://www.google.com/policies/technologies/cookies/"));
                    StartActivity(intent);
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }

            // The rewarded-ad instance is created before loadRewardedVideoAd runs, since that
            // method calls LoadAd on it.
            mRewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(this);
            loadRewardedVideoAd();

            // GetSSID runs synchronously, so ID is already set (or left null on failure) when the
            // stream address below is built.
            GetSSID();
            GetAdMob();
            // Starts the repeating ad-refresh timer. OnResume calls this again right after
            // OnCreate, and CountDown stops the earlier timer before replacing it.
            CountDown();


            // ID and stream number 3 are spliced into the path. With ID "abc" the path becomes
            // video/abc/3/playlist.m3u8; with ID null it becomes video//3/playlist.m3u8.
            uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/3/playlist.m3u8");
            var videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            videoView.SetVideoURI(uri);

            // SetFitsSystemWindows(true) makes the view take system-window insets into account
            // when it is laid out.
            videoView.SetFitsSystemWindows(true);

            videoView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            videoView.RequestFocus();
            // Start begins preparing and playing the HLS source asynchronously. This method
            // returns before any video appears.
            videoView.Start();
            // The guide is scraped after playback is requested, using the default epgChannel
            // heading.
            GetEPG();
        }



        /// <summary>
        /// Requests a fresh rewarded ad, so the next Show call from the reklama menu item has one
        /// ready.
        /// </summary>
        public void onRewardedVideoAdClosed()
        {
            loadRewardedVideoAd();
        }
        /// <summary>
        /// Backed by Settings.GeneralSettings. OnCreate compares it with "yes" and sets it to "no"
        /// once the first-run notice has been shown.
        /// </summary>
        public String IsFirstTime  // Is user first time logged in after reinstallation?
        {
            get { return Settings.GeneralSettings; }
            set
            {
                // An unchanged value is not written back, so setting "no" again does not touch
                // stored settings.
                if (Settings.GeneralSettings == value)
                    return;

                Settings.GeneralSettings = value;
            }
        }


        /// <summary>
        /// Replaces the guide drawer's rows with a two-line placeholder. It leaves the epg fields
        /// untouched, so they keep the previous channel's values until the next GetEPG call resets
        /// them. ChangeSwipeMenuItemsTextSize is not called, so these two rows keep the default
        /// text size.
        /// </summary>
        public void NoEPG()
        {

            NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view2);
            navigationView.Menu.Clear();
            navigationView.Menu.Add("Программа передач для этого Канала");
            navigationView.Menu.Add("скоро будет доступна.");

        }
        /// <summary>
        /// Rebuilds the guide drawer in five stages: clear state, download the page, cut out the
        /// selected channel's table, extract up to five times and titles, then add five rows and
        /// shrink their text. Each stage has its own catch, so a failing stage leaves its fields
        /// empty while later stages still run on what exists. The outer catch covers the view
        /// lookup and the menu updates.
        /// </summary>
        public void GetEPG()
        {
            try
            {
                NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view2);
                navigationView.Menu.Clear();
                epgText1 = "";
                epgText2 = "";
                epgText3 = "";
                epgText4 = "";
                epgText5 = "";
                epgTime1 = "";
                epgTime2 = "";
                epgTime3 = "";
                epgTime4 = "";
                epgTime5 = "";
                // Clearing the table text means a failed table cut leaves "" behind. The time and
                // title patterns then find nothing, and the rows show only separators.
                epgChannelTable = "";


                try
                {

                    // Synchronous GET of the site's front page. The calling thread waits until the
                    // whole body has been read.
                    WebRequest request = WebRequest.Create("http://www.debilizator.tv/");
                    request.Credentials = CredentialCache.DefaultCredentials;
                    WebResponse response = request.GetResponse();

                    // Logs the HTTP status text, such as "OK", to the console.
                    Console.WriteLine(((HttpWebResponse)response).StatusDescription);
                    Stream dataStream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(dataStream);

                    // epgPage is not cleared at the start of GetEPG. If this download throws, the
                    // previous page's text is parsed again. On a first failure it is still null,
                    // Regex.Match throws ArgumentNullException, and the catch below leaves the
                    // table empty.
                    epgPage = reader.ReadToEnd();
                    reader.Close();
                    response.Close();

                }
                catch (Exception) { }

                try
                {
                    // The channel name is inserted as pattern text, so it is matched as regex
                    // syntax, not as a literal. The pattern runs from the channel's h2 heading,
                    // through a closing anchor, lazily to the first </table> after it. (.|\n) is
                    // used because . alone does not cross line breaks.
                    string tableExpr = "<h2>" + epgChannel + "</h2></a>(.|\n)*?</table>";
                    // Each further match overwrites the previous one, so when the same heading
                    // appears more than once, the last table on the page wins.
                    for (Match tableMatch = Regex.Match(epgPage, tableExpr); tableMatch.Success; tableMatch = tableMatch.NextMatch())
                        epgChannelTable = tableMatch.Value;
                }
                catch (Exception) { }

                try
                {
                    // Greedy (.*) cannot cross a newline, so a match stays within one line. It
                    // runs to the last "</b></td><td>" on that line. For the text
                    // top;"><b>06:30</b></td><td> the stripped value is 06:30.
                    string expr = "top;\"><b>(.*)</b></td><td>";
                    for (Match match = Regex.Match(epgChannelTable, expr); match.Success; match = match.NextMatch())
                    {
                        // Each match goes into the first empty time slot. After all five are
                        // filled, a sixth match breaks the loop, so only the first five times in
                        // the table are kept.
                        if (epgTime1 == "")
                        {
                            // The fixed prefix and suffix of the pattern are removed from the
                            // whole match text instead of reading a capture group. The result is
                            // the same inner text.
                            epgTime1 = match.Value.Replace("top;\"><b>", "").Replace("</b></td><td>", "");
                        }
                        else if (epgTime2 == "")
                        {
                            epgTime2 = match.Value.Replace("top;\"><b>", "").Replace("</b></td><td>", "");
                        }
                        else if (epgTime3 == "")
                        {
                            epgTime3 = match.Value.Replace("top;\"><b>", "").Replace("</b></td><td>", "");
                        }
                        else if (epgTime4 == "")
                        {
                            epgTime4 = match.Value.Replace("top;\"><b>", "").Replace("</b></td><td>", "");
                        }
                        else if (epgTime5 == "")
                        {
                            epgTime5 = match.Value.Replace("top;\"><b>", "").Replace("</b></td><td>", "");
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (Exception) { }

                try
                {
                    // The same one-line greedy rule applies: a title runs from 100%;"> to the last
                    // </div> on its line.
                    string textExpr = "100%;\">(.*)</div>";
                    for (Match textMatch = Regex.Match(epgChannelTable, textExpr); textMatch.Success; textMatch = textMatch.NextMatch())
                    {
                        if (epgText1 == "")
                        {
                            // Besides stripping the pattern's own prefix and suffix, both &qout;
                            // and &quot; are deleted, not decoded. For example, 100%;">News
                            // &quot;Morning&quot;</div> becomes News Morning.
                            epgText1 = textMatch.Value.Replace("100%;\">", "").Replace("</div>", "").Replace("&qout;", "").Replace("&quot;", "");
                        }
                        else if (epgText2 == "")
                        {
                            epgText2 = textMatch.Value.Replace("100%;\">", "").Replace("</div>", "").Replace("&qout;", "").Replace("&quot;", "");
                        }
                        else if (epgText3 == "")
                        {
                            epgText3 = textMatch.Value.Replace("100%;\">", "").Replace("</div>", "").Replace("&qout;", "").Replace("&quot;", "");
                        }

                        else if (epgText4 == "")
                        {
                            epgText4 = textMatch.Value.Replace("100%;\">", "").Replace("</div>", "").Replace("&qout;", "").Replace("&quot;", "");
                        }
                        else if (epgText5 == "")
                        {
                            epgText5 = textMatch.Value.Replace("100%;\">", "").Replace("</div>", "").Replace("&quot;", "").Replace("&qout;", "");

                        }
                        else
                        {
                            break;
                        }
                    }
                }


                catch (Exception) { }

                // Five rows are always added, even when slots are empty, so a short or missing
                // table still yields rows reading " - ".
                navigationView.Menu.Add(epgTime1 + " - " + epgText1);
                navigationView.Menu.Add(epgTime2 + " - " + epgText2);
                navigationView.Menu.Add(epgTime3 + " - " + epgText3);
                navigationView.Menu.Add(epgTime4 + " - " + epgText4);
                navigationView.Menu.Add(epgTime5 + " - " + epgText5);


                // Must run after the rows are added, because it only restyles items already in the
                // menu.
                ChangeSwipeMenuItemsTextSize(); //меняем размер текста в меню

            }
            catch (Exception) { }
        }



        /// <summary>
        /// Walks every item currently in the guide drawer's menu and scales its title to 80% of the
        /// normal size. Items added after this call keep the full size.
        /// </summary>
        private void ChangeSwipeMenuItemsTextSize()
        {
            NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.nav_view2);
            int menuItemsCount = navigationView.Menu.Size();
            for (int i = 0; i < menuItemsCount; i++)
            {
                setTextSizeForMenuItem(navigationView.Menu.GetItem(i));
            }
        }

        private void setTextSizeForMenuItem(IMenuItem menuItem)
        {
            // The title is rebuilt from its plain text via ToString, so any styling it already had
            // is dropped before the new span is applied.
            SpannableString spanString = new SpannableString(menuItem.TitleFormatted.ToString());
            // RelativeSizeSpan(0.8f) over the whole title draws it at 0.8 of the base size; a 15sp
            // title becomes 12sp. ExclusiveExclusive means text inserted at either end would not
            // be covered by the span.
            spanString.SetSpan(new Android.Text.Style.RelativeSizeSpan(0.8f), 0, spanString.Length(), SpanTypes.ExclusiveExclusive);
            menuItem.SetTitle(spanString);
        }

        /// <summary>
        /// Does the same cookie work as GetSSID and then restarts playback on stream number 3,
        /// whatever channel was playing. The method contains no await, so despite being async it
        /// runs to completion synchronously on the calling thread.
        /// </summary>
        async void TaskGetSSID()
        {

            try
            {
                // Today's date in zero-padded year-month-day form, placed into the listing page's
                // path.
                String Datum = DateTime.Now.ToString("yyyy-MM-dd");

                CookieContainer ccJar = new CookieContainer();
                Uri uriX = new Uri("http://www.debilizator.tv/tnt/" + Datum + "/01:00/");
                HttpWebRequest wrx = (HttpWebRequest)HttpWebRequest.Create(uriX);
                wrx.CookieContainer = ccJar;
                HttpWebResponse hwrx = (HttpWebResponse)wrx.GetResponse();
                CookieCollection ccx = ccJar.GetCookies(uriX);
                hwrx.Close();

                mList = new List<String>();
                foreach (Cookie cookie in ccx)
                {
                    mList.Add(cookie.Name + " " + cookie.Value);
                }
                char[] delimiterChars = { ':' };
                // Index 5 is the sixth cookie. Its "name value" text has the prefix config
                // followed by a space and quote removed, and the rest is split on ':' keeping the
                // first part. For a cookie named config with value "abc:def, the list entry
                // becomes abc:def and ID becomes abc. With fewer than six cookies, ElementAt
                // throws, and the catch leaves ID unchanged.
                var config = mList.ElementAt(5).Replace("config \"", "");
                string[] words = config.Split(delimiterChars);

                ID = words[0];

                // Playback is restarted on stream number 3 with the freshly read ID, replacing
                // whatever uri held before.
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/3/playlist.m3u8");
                var videoView = FindViewById<VideoView>(Resource.Id.videoView1);
                videoView.SetVideoURI(uri);
                videoView.SetFitsSystemWindows(true);
                videoView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                videoView.RequestFocus();
                videoView.Start();

            }
            catch (Exception)
            {

            }




        }

        /// <summary>
        /// Reads the session value only. Unlike the async variant, it does not rebuild uri or touch
        /// the player, so a stream already playing keeps the address it was built with until a
        /// channel is picked again. It is called from OnCreate and again from OnResume.
        /// </summary>
        public void GetSSID()
        {

            try
            {
                String Datum = DateTime.Now.ToString("yyyy-MM-dd");
                CookieContainer ccJar = new CookieContainer();
                // A dated listing page at a fixed time of day. Only the cookies set by this
                // response are used; the body is never read.
                Uri uriX = new Uri("http://www.debilizator.tv/tnt/" + Datum + "/01:00/");
                // HttpWebRequest stores Set-Cookie headers only when it has a CookieContainer.
                // Without this assignment, GetCookies below would return an empty collection.
                HttpWebRequest wrx = (HttpWebRequest)HttpWebRequest.Create(uriX);
                wrx.CookieContainer = ccJar;
                HttpWebResponse hwrx = (HttpWebResponse)wrx.GetResponse();
                // GetCookies returns the container's cookies that apply to this URI: those whose
                // domain and path match it.
                CookieCollection ccx = ccJar.GetCookies(uriX);
                // The response is closed without reading its body, which releases the connection.
                hwrx.Close();

                mList = new List<String>();
                foreach (Cookie cookie in ccx)
                {
                    mList.Add(cookie.Name + " " + cookie.Value);
                }
                char[] delimiterChars = { ':' };
                var config = mList.ElementAt(5).Replace("config \"", "");
                string[] words = config.Split(delimiterChars);

                // Any failure before this point, such as a network error, a missing cookie or a
                // bad cast, lands in the catch and leaves ID at its previous value.
                ID = words[0];

            }
            catch (Exception) { }
        }


        /// <summary>
        /// Loads a banner inside the channel drawer's header and creates a new interstitial with
        /// its unit id and listener. Loading that interstitial is RequestNewInterstitial's job.
        /// Each call replaces mInterstitialAd, so any interstitial loaded earlier is dropped; the
        /// timer calls this every 194 seconds and PlayNOW calls it on every channel change.
        /// </summary>
        public void GetAdMob()
        {
            try
            {
                NavigationView nv = (NavigationView)this.FindViewById(Resource.Id.nav_view);
                // The banner lives inside the first header view of the navigation view, so it is
                // found through GetHeaderView(0), not on the activity.
                AdView mAdView = nv.GetHeaderView(0).FindViewById<AdView>(Resource.Id.ad_View);
                AdRequest adRequest = new AdRequest.Builder().Build();
                mAdView.LoadAd(adRequest);


                //interstitial
                mInterstitialAd = new InterstitialAd(this);
                mInterstitialAd.AdUnitId = GetString(Resource.String.banner_ad_interstitial_unit_id);
                // Inside this class, AdListener resolves to the nested class below, not the
                // library base. That subclass gets a reference to this activity so it can request
                // a new ad when one closes.
                mInterstitialAd.AdListener = new AdListener(this);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Stops any running timer before creating a new one, so repeated calls (OnCreate, then
        /// every OnResume) leave one live timer, not several. The old timer is stopped but keeps
        /// its handler attached.
        /// </summary>
        private void CountDown() //запускает подытоживающую функцию через определенное количество ВРЕМЕНИ в миллисекундах
        {

            // The null-conditional call covers the first run, when no timer exists yet.
            timer?.Stop();
            timer = new System.Timers.Timer();
            // 194000 ms is 194 seconds, or 3 minutes 14 seconds, between banner reloads.
            timer.Interval = 194000;

            timer.Elapsed += OnTimedEvent; //Подытоживание вызов функции            
            // Setting Enabled starts the timer. AutoReset defaults to true, so Elapsed fires every
            // interval until Stop is called.
            timer.Enabled = true;

        }

        /// <summary>
        /// Runs on a thread-pool thread. The ad views belong to the UI thread, so the work is
        /// posted there instead of touching them directly.
        /// </summary>
        private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                GetAdMob();

            });

        }


        /// <summary>
        /// Reloads the ads, then plays whatever uri currently holds. Callers must assign uri first;
        /// the menu branches do exactly that before calling here.
        /// </summary>
        public void PlayNOW()
        {
            GetAdMob();
            var videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            // Replaces the player's source with the new address; Start below then begins playing
            // it.
            videoView.SetVideoURI(uri);
            videoView.SetFitsSystemWindows(true);

            videoView.RequestFocus();
            videoView.Start();

        }

        /// <summary>
        /// Requests a rewarded ad for a fixed unit id hard-coded here, unlike the interstitial,
        /// which reads its id from resources. The request is sent each time this runs: at start-up,
        /// on every reklama tap and from onRewardedVideoAdClosed.
        /// </summary>
        private void loadRewardedVideoAd()
        {

            mRewardedVideoAd.LoadAd("ca-app-pub-0000000000000000/0000000000", new AdRequest.Builder().Build());

        }
        /// <summary>
        /// Pauses the video when the activity leaves the foreground, so it does not keep playing in
        /// the background.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            var videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            videoView.Pause();

        }

        /// <summary>
        /// Also runs right after OnCreate on first start, so GetSSID and CountDown run twice then.
        /// Afterwards it refreshes ID, resumes playback and restarts the ad timer each time the
        /// activity returns to the foreground.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // ID is refreshed, but uri is not rebuilt. The resumed stream uses the address chosen
            // earlier, and the new ID takes effect only when a channel is picked.
            this.GetSSID();
            var videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            videoView.Start();
            CountDown();

        }
        /// <summary>
        /// Back first closes the start-edge drawer if it is open. Only that drawer is checked;
        /// otherwise the default back handling runs.
        /// </summary>
        public override void OnBackPressed()
        {

            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            if (drawer.IsDrawerOpen(GravityCompat.Start))
            {
                drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                base.OnBackPressed();
            }
        }


        /// <summary>
        /// Loads a new interstitial into mInterstitialAd. This relies on GetAdMob having created
        /// that object first.
        /// </summary>
        protected void RequestNewInterstitial()
        {
            AdRequest adRequest = new AdRequest.Builder().Build();

            mInterstitialAd.LoadAd(adRequest);
        }
        protected AdView mAdView;
        /// <summary>
        /// Recreated on every GetAdMob call; the nested listener classes reach it through their
        /// activity reference.
        /// </summary>
        protected InterstitialAd mInterstitialAd;

        /// <summary>
        /// Click listener that shows the interstitial only once it has finished loading; before
        /// that, a click does nothing.
        /// </summary>
        private class OnClickListener : Java.Lang.Object, View.IOnClickListener
        {
            MainActivity that;
            public OnClickListener(MainActivity t)
            {
                that = t;
            }

            public void OnClick(View v)
            {
                if (that.mInterstitialAd.IsLoaded)
                {
                    that.mInterstitialAd.Show();
                }
            }

        }


        /// <summary>
        /// Shadows the library's AdListener inside this activity. GetAdMob's new AdListener(this)
        /// therefore builds this subclass with a back-reference to the activity.
        /// </summary>
        private class AdListener : Android.Gms.Ads.AdListener
        {
            MainActivity that;
            public AdListener(MainActivity t)
            {
                that = t;
            }
            /// <summary>
            /// When an interstitial is closed, a new one is requested so the object holds fresh
            /// content for the next show.
            /// </summary>
            public override void OnAdClosed()
            {
                that.RequestNewInterstitial();


            }
        }
        /// <summary>
        /// Returns true without inflating anything, so the options menu has no items; the action
        /// bar is hidden anyway.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu) => true;
        /// <summary>
        /// Opens the drawer on the start edge, the one holding the channel list.
        /// </summary>
        private void FabOnClick(object sender, EventArgs eventArgs)
        {
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawer.OpenDrawer(GravityCompat.Start);
        }
        /// <summary>
        /// Opens the drawer on the end edge. OnBackPressed never checks this drawer.
        /// </summary>
        private void FabOnClick2(object sender, EventArgs eventArgs)
        {
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawer.OpenDrawer(GravityCompat.End);
        }

        /// <summary>
        /// Maps the tapped item's id to a stream and guide action through one long else-if chain.
        /// Each channel branch follows the same order: assign uri, call PlayNOW, then either set
        /// epgChannel and call GetEPG, or call NoEPG. uri must be set before PlayNOW, and
        /// epgChannel before GetEPG. Non-channel ids show an ad, the consent notice or an external
        /// page. An id matching no branch only closes the drawer.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // The first branch writes port 80 explicitly, which is the default HTTP port, so the
            // address is equivalent to the unported form the other ID-based branches use. Its
            // stream number is 2.
            if (id == Resource.Id.nav_1tv) //Первый
            {

                // Addresses on this host embed the ID last read by GetSSID. If every GetSSID call
                // has failed, ID is null and the path has an empty segment.
                uri = Android.Net.Uri.Parse("http://178.162.205.76:80/video/" + ID + "/2/playlist.m3u8");
                PlayNOW();
                // epgChannel is set after PlayNOW but before GetEPG, the only method that reads
                // it.
                this.epgChannel = "Первый канал";
                GetEPG();
            }
            else if (id == Resource.Id.nav_rossija1) //Россия 1
            {
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/3/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Россия 1";
                GetEPG();

            }
            else if (id == Resource.Id.nav_rossija24) //Россия 24
            {

                // Only the stream number in the path changes between these ID-based branches; here
                // it is 19. Each number selects a different stream under the same session.
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/19/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Россия 24";
                GetEPG();
            }
            else if (id == Resource.Id.nav_kultura) //Культура
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/15/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Россия Культура";
                GetEPG();
            }
            else if (id == Resource.Id.nav_5tv) //5 Канал
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/17/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Пятый Канал";
                GetEPG();
            }
            else if (id == Resource.Id.nav_tnt) //ТНТ
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/11/playlist.m3u8");//11
                PlayNOW();
                this.epgChannel = "ТНТ";
                GetEPG();
            }
            else if (id == Resource.Id.nav_stb) //СТБ
            {
                // This branch keeps the ID-based host but has no guide heading. epgChannel is left
                // at the previous channel's value, and NoEPG shows the placeholder.
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/9/playlist.m3u8");
                PlayNOW();
                NoEPG();

            }
            else if (id == Resource.Id.nav_tv2) //РЕН ТВ
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/8/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "РЕН ТВ";
                GetEPG();
            }
            else if (id == Resource.Id.nav_tvc) //ТВЦ
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/16/playlist.m3u8"); //ТВЦ
                PlayNOW();
                this.epgChannel = "ТВЦ";
                GetEPG();
            }
            else if (id == Resource.Id.nav_tv1) //Домашний
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/10/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Домашний";
                GetEPG();
            }
            else if (id == Resource.Id.nav_ntv) //НТВ
            {
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/5/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "НТВ";
                GetEPG();
            }
            else if (id == Resource.Id.nav_tv3) //ТВ-3
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/18/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "ТВ-3";
                GetEPG();
            }
            else if (id == Resource.Id.nav_zvezda) //Звезда
            {

                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/4/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Звезда";
                GetEPG();

            }
            else if (id == Resource.Id.nav_match1) //Матч1
            {
                uri = Android.Net.Uri.Parse("http://178.162.205.76/video/" + ID + "/7/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Матч";
                GetEPG();
            }
            else if (id == Resource.Id.nav_detctv) //Детский
            {

                // From here on, most branches use fixed playlist addresses that do not contain ID,
                // so they play even when GetSSID has failed.
                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/detskiy/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_nickjr) //Nick JR
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/nickjr/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_soyuz) //Союз
            {
                // The fixed addresses vary in form: index.m3u8, playlist.m3u8, numbered .m3u8
                // files and resolution-named files. PlayNOW hands each to the VideoView the same
                // way.
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s60/04.m3u8"); //Союз
                PlayNOW();
                NoEPG();

            }
            else if (id == Resource.Id.nav_nicktv) //Nick TV
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/nickelodeon/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_nash) //Наше
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s59/index.m3u8"); //Наше
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_ginger) //Ginger
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv3-ginger-hd.cdnvideo.ru/channel/Ginger_HD/1080p.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_tython) //Typhoon
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s57/index.m3u8"); //Typhoon
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Multy) //Мультусик
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.138:8081/tv/mult/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Test_tvc) //Твц Тест на новой платформе
            {

                uri = Android.Net.Uri.Parse("http://51.15.78.31:8081/tv/tlum-hd/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Music_HD) //100% Music HD
            {

                uri = Android.Net.Uri.Parse("http://cdn-01.bonus-tv.ru:8080/1HDmusic/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_360television) //.360 Television
            {

                uri = Android.Net.Uri.Parse("http://now2.eaglecdn.com/stream/360tv_360media/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_81_ru_) //81 ru.
            {

                uri = Android.Net.Uri.Parse("https://78.gcdn.co/streams/877_13/1080n/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_aMEDIA_TV) //AMEGAmedia TV
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/amedia2/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_AnimalPlaneteHD) //Animal Planete HD
            {

                uri = Android.Net.Uri.Parse("http://193.93.236.121:9991/play/Animal_Planet_HD/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Nat_Geo_Wild) //Nat Geo Wild
            {
                uri = Android.Net.Uri.Parse("http://51.15.78.31:8081/tv/nat-geo-wild/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_NAT_GEO_WILD_HD) //NAT GEO WILD HD
            {

                uri = Android.Net.Uri.Parse("http://195.88.16.15/natgeowildhd/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Vesti_FM) //Вести ФМ
            {

                uri = Android.Net.Uri.Parse("http://evronovosti.mediacdn.ru/sr1/evronovosti/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_GulyayVM) //Гуляй ВМ
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s30/01.m3u8"); //Гуляй ВМ
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_fox_hd1) //fox HD1
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/fox/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_fox_life) //fox_life
            {

                uri = Android.Net.Uri.Parse("http://195.88.16.15:8080/foxlife/tracks-v1a1/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_histoHD) //Историческое HD
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/historyhd/playlist_hdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_TV3000) //TV3000
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s49/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Ocean_TV) //Ocean TV
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s35/index.m3u8"); //Ocean TV
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_MTV_Hits) //MTV Hits
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/mtv/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Zhara) //Жара
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s80/index.m3u8"); // Жара s80
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Ru_TV) //Ру.ТВ (Море юмора,Амедиа,Спорт)
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/ru-tv/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Black_Diamond) //Black Diamond
            {

                uri = Android.Net.Uri.Parse("http://cdn-01.bonus-tv.ru:8080/rtdoc/tracks-v1a1/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_carousel) //карусель
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s81/index.m3u8"); //карусель
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_1HD_4K) //Sony  Sci-Fi
            {

                uri = Android.Net.Uri.Parse("http://193.93.236.121:9991/play/Sony_Turbo/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_T_and_A_HD) //T&A HD
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv3-t-and-a-hd.cdnvideo.ru/channel/T_and_A_HD/1080p.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_UltraHD) //TV1000 API
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/tv1000/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_TV1000_Action) //TV1000 Action
            {

                uri = Android.Net.Uri.Parse("http://51.15.56.212:8081/tv/tv-1000-action/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_tv_xx1) //ТВ- XX1
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/tv-xxi/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_viasat_explore_hd) //Viasat Explore HD  +
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s72/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_viasat_history_hd) //Viasat History HD +
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s70/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Viasat_Nature) //Viasat Nature HD
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s67/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Viasat_Nature_Hist_HD) //Viasat Nature/History HD
            {

                uri = Android.Net.Uri.Parse("http://193.93.236.121:9991/play/Viasat_Nature_History_HD/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Viasat_sport) //Viasat Sport HD
            {
                uri = Android.Net.Uri.Parse("http://193.93.236.121:9991/play/Viasat_Sport_HD/index.m3u8");
                PlayNOW();
                NoEPG();
            }


            else if (id == Resource.Id.nav_Vic_HD) //卡酷少儿 Vic HD
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s97/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_WIN) //WIN
            {
                uri = Android.Net.Uri.Parse("http://cdn-01.bonus-tv.ru:8080/wfcru/index.m3u8"); //WIN
                PlayNOW();
                NoEPG();
            }



            else if (id == Resource.Id.nav_autotravel) //Автотревел
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/auto24/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_auto_plus) //Авто+
            {

                uri = Android.Net.Uri.Parse("http://217.182.201.48:8081/tss/auto-plus/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_belarus_24) //Беларусь 24
            {
                uri = Android.Net.Uri.Parse("https://stream.hoster.by/belarus24/live/playlist.m3u8"); //Беларусь 24
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_belarusko_TV) //Бобер ТВ
            {
                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/bober/playlist.m3u8"); //Бобер ТВ
                PlayNOW();
                NoEPG();

            }
            else if (id == Resource.Id.nav_animal_planet) //Animal Planet
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv3-animal.cdnvideo.ru/channel/Animal_Family_HD/1080p.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_vmestnaf) //ВместеНФ
            {

                uri = Android.Net.Uri.Parse("http://cdn-01.bonus-tv.ru:8080/vmesterf/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_vselennaya_ohoty) //Вселенная Охоты
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/qanda/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_dom_kino_hd) //Dom Kino HD
            {

                uri = Android.Net.Uri.Parse("http://51.15.82.174:8081/tv/dom-kino/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_domovoy) //Домовой
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/domzhiv/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_drive) //Драйв
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/drive/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_evrocinema) // Eurokino
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/evrokino/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_eda) //Еда
            {

                uri = Android.Net.Uri.Parse("http://now2.eaglecdn.com/stream/tveda_12/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_zdorovi) //Здоровье
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/zdorovye/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Zagorodnaja1) //Загородная жизнь
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s92/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_zoo_planet) //Зоо планета
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/zoopark/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_illusion) //Иллюзион
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/illusion/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_interes_HD) //Интерес HD
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s40/index.m3u8"); //Интерес HD
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Komediya) //Komediya
            {

                uri = Android.Net.Uri.Parse("http://109.68.40.67/life/k1.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_KINO_COMEDIA) //KINO COMEDIA
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/kinocomedia/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_KINOMIX) //KINOMIX
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/kinomix/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Chernoe_Beloe) //Chernoe Beloe
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/kinosemia/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_KINOHiT) //KINOHiT
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/kinohit/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_Life_Style) //Life Style
            {
                uri = Android.Net.Uri.Parse("http://kprf-htlive.cdn.ngenix.net/live/_definst_/stream_high/playlist.m3u8"); //Life Style KPRF
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_rictv) //RichTV
            {

                uri = Android.Net.Uri.Parse("https://hls-rictv.cdnvideo.ru/rictv/rictv.sdp/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_synergy) //Синергия
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s77/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_mir) //Мир
            {

                uri = Android.Net.Uri.Parse("http://hls.mirtv.cdnvideo.ru/mirtv-parampublish/mirtv_2500/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_mir24) //Мир 24 HD
            {

                uri = Android.Net.Uri.Parse("http://hls.mirtv.cdnvideo.ru/mirtv-parampublish/mir24_2500/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_mir_hd) //Мир HD
            {

                uri = Android.Net.Uri.Parse("http://hls.mirtv.cdnvideo.ru/mirtv-parampublish/hd/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_muzTV) //МузТВ
            {
                uri = Android.Net.Uri.Parse("http://163.172.180.138:8081/tv/muz-tv/playlist.m3u8"); //МузТВ
                PlayNOW();
                NoEPG();
            }


            else if (id == Resource.Id.nav_nano) //Нано ТВ
            {

                uri = Android.Net.Uri.Parse("http://nano.teleservice.su:8080/hls/nano.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_narodnij) //Народное кино
            {
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s98/index.m3u8"); //Народное кино
                PlayNOW();
                NoEPG();

            }

            else if (id == Resource.Id.nav_nashDetective) //Наш детектив
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.138:8081/tv/nash-detektiv/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Mylubi) //Любимое кино
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/lubimoe-kino/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_novoe_kino) //Новое Kино
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/nashe-novoe-kino/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_nashe_TV) //Наше ТВ
            {
                // The extra semicolon after this assignment is an empty statement and does
                // nothing.
                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/nashe-tv/playlist.m3u8"); ; //Наше ТВ
                PlayNOW();
                NoEPG();

            }
            else if (id == Resource.Id.nav_nostalgy_TV) //Nostalgy TV
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/nostalgiya/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Love_Relax) //Love & Relax
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s87/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Otrytyj) //Открытый
            {

                uri = Android.Net.Uri.Parse("http://91.210.24.70:88/tv_sochi_otr/video.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_ohota_i_ribalka) //Охота и рыбалка
            {

                uri = Android.Net.Uri.Parse("http://51.15.78.31:8081/tv/ohota-i-ryibalka/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_paradiso) //Парадисо
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s55/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_IQHD) //IQHD
            {

                uri = Android.Net.Uri.Parse("http://195.88.16.15/iqhd/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_prosvesheni_HD) //Просвещение HD
            {

                uri = Android.Net.Uri.Parse("http://cdn-01.bonus-tv.ru:8080/prosveschenie_edge/tracks-v1a1/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_psihologiya) //Психология
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/psihologiya/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_piatnica) //Пятница
            {

                uri = Android.Net.Uri.Parse("http://212.47.232.109:8081/tv/piatnica/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_rbc) //Русский бизнес телеканал RBC
            {

                uri = Android.Net.Uri.Parse("http://online.video.rbc.ru/online/rbctv_576p/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_retro) //Ретро
            {

                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/retro/playlist_sdhigh.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_rodnoe_kino) //Родное кино
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/rodnoe-kino/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_russia_hd) //Russia HD
            {

                uri = Android.Net.Uri.Parse("http://195.88.16.15/russiahd/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Bestseller) //Бестселлер
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.138:8081/tv/rus-bestceller/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_rus_detek) //Русский деткетив
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/rus-detektiv/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_rus_illus) //Русский иллюзион
            {

                uri = Android.Net.Uri.Parse("http://163.172.180.208:8081/tv/rus-illus/playlist.m3u8"); ;
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_rus_roman) //Русский роман
            {

                uri = Android.Net.Uri.Parse("http://212.47.232.109:8081/tv/rus-roman/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_russkij_nostalg) //Русский ностальгический
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s47/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Music_Bika) //Music Bika
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s38/index.m3u8"); //Music Bika s38
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_SovjetskoeKino) //Советское кино
            {

                uri = Android.Net.Uri.Parse("http://hls.tvsoyuz.cdnvideo.ru/tvsoyuz/soyuz/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_sts_love) //СТС Love
            {

                uri = Android.Net.Uri.Parse("http://51.15.53.26:8081/tv/sts-love/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_TBN) //Tbn
            {

                uri = Android.Net.Uri.Parse("http://109.68.190.192:1935/WEB_TBN/TBN.stream/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_Tlum_HD) //Телеканал HD
            {
                // This HD entry uses the same guide heading as the nav_tnt branch, so both show
                // the same scraped schedule.
                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s19/index.m3u8"); //Телеканал ТНТ HD
                PlayNOW();
                this.epgChannel = "ТНТ";
                GetEPG();
            }
            else if (id == Resource.Id.nav_Telekino) //Телекино
            {

                uri = Android.Net.Uri.Parse("http://live.tdktv.cdnvideo.ru/tdktv/tdktv.sdp/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_tele5_HD) //Телепятница
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s56/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_TIME) //Ультра HD
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s71/index.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_harizma) //Харизма
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s68/index.m3u8");//Харизма
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_oTnt) //Телеканал ОТНТ
            {

                uri = Android.Net.Uri.Parse("http://infolink.cdnvideo.ru/streaming/tnt4/324/vh1/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_tro) //ТРО
            {
                uri = Android.Net.Uri.Parse("http://live2.mediacdn.ru/sr1/tro/playlist.m3u8"); //ТРО
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_usadba_HD) //Телеканал усадьба HD
            {
                uri = Android.Net.Uri.Parse("https://ivi-tv2.cdnvideo.ru/live/ivi/usadba/playlist_sdhigh.m3u8"); //Телеканал усадьба HD
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_ural_pro) //Ural Pro
            {

                uri = Android.Net.Uri.Parse("http://ott-cdn.ucom.am/s41/index.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.nav_che) //Че (ТНТ Музыка)
            {

                // One of the few fixed-address branches that still scrape the guide; its heading
                // is the short name set just below, not the menu label.
                uri = Android.Net.Uri.Parse("http://51.15.78.31:8081/tv/che/playlist.m3u8");
                PlayNOW();
                this.epgChannel = "Че";
                GetEPG();
            }
            else if (id == Resource.Id.nav_shanson_TV) //Шансон ТВ
            {
                uri = Android.Net.Uri.Parse("http://hls.shansontv.cdnvideo.ru/shansontv/smil:shansontv.smil/playlist.m3u8"); //Шансон ТВ
                PlayNOW();
                NoEPG();


            }
            else if (id == Resource.Id.nav_yumoriklab) //Юмор быкает
            {

                // This address points at a chunk list rather than a top-level playlist; it is
                // passed to the player like the others.
                uri = Android.Net.Uri.Parse("http://live-musicbox.cdnvideo.ru/musicbox2/humortv.sdp/chunklist.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_XXl_tv) //XXl ТВ
            {

                uri = Android.Net.Uri.Parse("http://51.15.56.212:8081/tv/karusel/chunks.m3u8");
                PlayNOW();
                NoEPG();
            }

            else if (id == Resource.Id.nav_1Extra) //1Extra mMEDIA TV
            {

                uri = Android.Net.Uri.Parse("http://live-emg.cdnvideo.ru/emg/smil:emg.smil/playlist.m3u8");
                PlayNOW();
                NoEPG();
            }
            else if (id == Resource.Id.reklama)
            {


                // The ad is shown only if it has loaded. A new load is requested either way, so
                // the next tap may find one ready; if nothing had loaded yet, this issues another
                // request for the same unit.
                if (mRewardedVideoAd.IsLoaded)
                {
                    mRewardedVideoAd.Show();
                }
                loadRewardedVideoAd();

            }
            else if (id == Resource.Id.nav_privacy)
            {
                // Shows the same notice as the first-run dialog, but from the menu, so IsFirstTime
                // is neither read nor changed.
                Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                alert.SetTitle("Cookies");
                alert.SetMessage("Используя эту Программу, Вы даете свое согласие на использование файлов cookie. Это необходимо для нормального функционирования. Статистика использования отправляется в Google.");
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                });
                alert.SetNegativeButton("Подробнее", (senderAlert, args) =>
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse("https://www.google.com/policies/technologies/cookies/"));
                    StartActivity(intent);
                });
                Dialog dialog = alert.Create();
                dialog.Show();

            }

            else if (id == Resource.Id.nav_url)
            {
                // Hands a VIEW intent for a fixed web page to whatever app handles web addresses.
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://publisher.example/%d0%b8%d0%bd%d1%84%d0%be%d1%80%d0%bc%d0%b0%d1%86%d0%b8%d1%8f-%d0%b4%d0%bb%d1%8f-%d0%bf%d1%80%d0%b0%d0%b2%d0%be%d0%be%d0%b1%d0%bb%d0%b0%d0%b4%d0%b0%d1%82%d0%b5%d0%bb%d0%b5%d0%b9/"));
                StartActivity(intent);
            }

            // Reached for every id, including ids matching no branch, so the start drawer always
            // closes after a tap.
            DrawerLayout drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawer.CloseDrawer(GravityCompat.Start);
            // Returning true reports the tap as handled, and the navigation view shows the item as
            // selected.
            return true;


        }
        /// <summary>
        /// Raw text of the last successfully downloaded front page. GetEPG does not clear it, so it
        /// stays in use when a later download fails.
        /// </summary>
        public string epgPage;
        /// <summary>
        /// The slice of epgPage for the current heading, from the h2 through the first closing
        /// table tag. GetEPG resets it to "" before cutting.
        /// </summary>
        public string epgChannelTable;
    }
}
