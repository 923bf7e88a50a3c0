/*
 * Drives rutv's MainActivity through the Phone harness: each test writes a tab-separated schedule
 * for the local site, launches the app, sends actions as text and asserts on the text that
 * Phone.Screen builds. Launch, or a test by hand, must set phone before Do, Screen or Timer is
 * used, and Dispose stops that phone's site and deletes the schedule. The settings file in the
 * build output's data folder, the default web proxy and the activity stack are process-wide, so
 * the Launch helper first deletes that folder and, unless a first start is wanted, stores "no"
 * under the settings key so that the cookie dialog is skipped.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Device;
using Xunit;

// The settings, the proxy and the activities are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace rutv.Tests
{
    public sealed class MainActivityTests : IDisposable
    {
        /// <summary>
        /// The dialog block as Screen renders it: the title, then the indented message, then each
        /// button in brackets on one line.
        /// </summary>
        private const string Cookies = "dialog: Cookies\n  Используя эту Программу, Вы даете свое согласие на использование файлов cookie. Это необходимо для нормального функционирования. Статистика использования отправляется в Google.\n  [OK] [Подробнее]\n";
        /// <summary>
        /// Five guide rows whose time and name are both empty: the title " - " after the two-space
        /// indent gives "   - ", and then the size note follows.
        /// </summary>
        private static readonly string EmptyGuide = string.Concat(System.Linq.Enumerable.Repeat("   -  (text size 0.8)\n", 5));
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temporary schedule
        /// file.
        /// </summary>
        private readonly string schedule = Path.GetTempFileName();
        private Phone phone;

        public MainActivityTests()
        {
            // Each line is channel, time and title, which the site groups by channel; Россия 1 has
            // six programmes, one more than the guide shows.
            File.WriteAllLines(schedule, new[]
            {
                "Россия 1\t05:00\tУтро России", "Россия 1\t09:00\t\"Вести\"", "Россия 1\t09:30\tО самом главном",
                "Россия 1\t11:00\tСудьба человека", "Россия 1\t12:40\t60 минут", "Россия 1\t14:00\tКто против?",
                "Первый канал\t06:00\tДоброе утро",
            });
        }

        public void Dispose()
        {
            phone.Dispose();
            File.Delete(schedule);
        }

        // Launches the app as after a new install; past its first start unless firstTime.
        private string Launch(bool firstTime = false)
        {
            var data = Path.Combine(AppContext.BaseDirectory, "data");
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
            if (!firstTime)
            {
                // Storing "no" before the phone starts keeps the cookie dialog from showing, which
                // the tests without firstTime rely on.
                Helpers.Settings.GeneralSettings = "no";
            }
            phone = new Phone(schedule);
            return phone.Launch();
        }

        /// <summary>
        /// Throws if the front activity is not a MainActivity or has no private instance field
        /// named timer.
        /// </summary>
        private System.Timers.Timer Timer() => (System.Timers.Timer)typeof(MainActivity).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(phone.Front);

        [Fact]
        public void StartPlaysRossija1WithTheSitesSessionAndLoadsTheAds()
        {
            var screen = Launch();

            // A fresh Phone has a fresh site, so the first session it handed out is the one in the
            // address; 194000 ms is 194 seconds.
            Assert.StartsWith("[MainActivity] landscape, full screen\nvideo: http://178.162.205.76/video/" + phone.Site.Sessions[0] + "/3/playlist.m3u8 (playing)\nbanner ad: requested 1 times\n", screen);
            Assert.Contains("rewarded ad: loaded, shown 0 times", screen);
            Assert.DoesNotContain("dialog", screen);
            Assert.Equal(194000, Timer().Interval);
            Assert.True(Timer().Enabled);
        }

        [Fact]
        public void FirstLaunchAsksForCookiesOnce()
        {
            Assert.Contains(Cookies, Launch(firstTime: true));

            var screen = phone.Do("button Подробнее");
            Assert.DoesNotContain("dialog", screen);
            Assert.Contains("browser: https://www.google.com/policies/technologies/cookies/\n", screen);

            // The data folder is not cleared here, so the setting stored on the first start makes
            // this launch skip the dialog.
            phone.Dispose();
            phone = new Phone(schedule);
            Assert.DoesNotContain("dialog", phone.Launch());
        }

        [Fact]
        public void ChannelsPlayTheirAddressAndShowTheirGuideOrNone()
        {
            Launch();
            Assert.Contains("drawer nav_view: open\n  Первый [nav_1tv]\n  Россия 1 [nav_rossija1]\n", phone.Do("tap fab"));

            var screen = phone.Do("tap nav_1tv");
            // This address carries port 80 where Россия 1's has none, and choosing a channel
            // requests the banner again, so the count goes from 1 to 2.
            Assert.Contains("video: http://178.162.205.76:80/video/" + phone.Site.Sessions[^1] + "/2/playlist.m3u8 (playing)\nbanner ad: requested 2 times\ndrawer nav_view: closed\n", screen);
            Assert.Contains("drawer nav_view2: open\n  06:00 - Доброе утро (text size 0.8)\n   -  (text size 0.8)\n", phone.Do("tap fab2"));

            // A channel with a guide that the page lacks shows empty rows, not the last channel's.
            phone.Do("tap fab");
            // Ending the match at "rewarded" proves there are exactly five empty rows and nothing
            // after them.
            Assert.Contains("drawer nav_view2: open\n" + EmptyGuide + "rewarded", phone.Do("tap nav_che"));

            phone.Do("tap fab");
            screen = phone.Do("tap nav_mir");
            // One banner request at start plus one for each channel tapped: Первый, then the
            // channel for nav_che, then this one, gives 4.
            Assert.Contains("video: http://hls.mirtv.cdnvideo.ru/mirtv-parampublish/mirtv_2500/playlist.m3u8 (playing)\nbanner ad: requested 4 times\n", screen);
            Assert.Contains("drawer nav_view2: open\n  Программа передач для этого Канала\n  скоро будет доступна.\nrewarded", screen);
        }

        [Fact]
        public void GuideShowsTheFirstFiveProgrammesWithoutQuotes()
        {
            Launch();

            // The sixth programme at 14:00 is left out, and the quotes around Вести are dropped.
            Assert.Contains("drawer nav_view2: open\n  05:00 - Утро России (text size 0.8)\n  09:00 - Вести (text size 0.8)\n  09:30 - О самом главном (text size 0.8)\n"
                + "  11:00 - Судьба человека (text size 0.8)\n  12:40 - 60 минут (text size 0.8)\nrewarded", phone.Do("tap fab2"));
        }

        [Fact]
        public void BackClosesTheDrawerThenLeavesTheApp()
        {
            Launch();
            phone.Do("tap fab");

            Assert.Contains("drawer nav_view: closed", phone.Do("back"));
            // The second back finishes the activity, which leaves no front activity.
            Assert.Equal("rutv has closed\n", phone.Do("back"));
        }

        [Fact]
        public void ResumeFetchesANewSessionAndPlaysAgain()
        {
            Launch();
            var timer = Timer();
            var sessions = phone.Site.Sessions.Count;

            Assert.Contains("(paused)", phone.Do("pause"));
            Assert.Contains("(playing)", phone.Do("resume"));
            // Resuming asks the site for one more session; the old timer is switched off and a
            // new, enabled one takes its place.
            Assert.Equal(sessions + 1, phone.Site.Sessions.Count);
            Assert.NotSame(timer, Timer());
            Assert.False(timer.Enabled);
            Assert.True(Timer().Enabled);

            phone.Do("tap fab");
            Assert.Contains("video: http://178.162.205.76/video/" + phone.Site.Sessions[^1] + "/3/playlist.m3u8", phone.Do("tap nav_rossija1"));
        }

        [Fact]
        public void RewardedAdShowsAndLoadsTheNext()
        {
            Launch();
            phone.Do("tap fab");

            // The ad still reads loaded after being shown once, because the next one is loaded
            // straight away.
            Assert.Contains("drawer nav_view: closed\ndrawer nav_view2: closed\nrewarded ad: loaded, shown 1 times\n", phone.Do("tap reklama"));
        }

        [Fact]
        public void PrivacyShowsTheCookiesDialog()
        {
            Launch();
            phone.Do("tap fab");

            Assert.Contains(Cookies, phone.Do("tap nav_privacy"));
            var screen = phone.Do("button OK");
            Assert.DoesNotContain("dialog", screen);
            Assert.DoesNotContain("browser", screen);
        }

        [Fact]
        public void RightsHoldersOpensThePublishersPage()
        {
            Launch();
            phone.Do("tap fab");

            // Only the start of the percent-encoded address is checked.
            Assert.Contains("browser: https://publisher.example/%d0%b8%d0%bd%d1%84%d0%be%d1%80%d0%bc%d0%b0%d1%86%d0%b8%d1%8f-", phone.Do("tap nav_url"));
        }

        [Fact]
        public void BannerIsRequestedAgainWhenTheTimerFires()
        {
            Launch();
            // With a 1 ms interval, the loop waits up to 100 × 50 ms, that is 5 seconds, for a
            // second banner request, and the timer is then switched off so that it stops firing.
            Timer().Interval = 1;
            for (var i = 0; i < 100 && phone.Screen().Contains("banner ad: requested 1 times"); i++)
            {
                Thread.Sleep(50);
            }
            Timer().Enabled = false;

            Assert.DoesNotContain("banner ad: requested 1 times", phone.Screen());
        }

        [Fact]
        public void WithTheSiteUnreachableTheAppStartsWithAnEmptyIdAndAnEmptyGuide()
        {
            phone = new Phone(schedule);
            // With the listener stopped, requests through the proxy fail, so the session id stays
            // empty ("video//3") and the guide has only empty rows.
            phone.Site.Dispose();
            Helpers.Settings.GeneralSettings = "no";

            Assert.Contains("video: http://178.162.205.76/video//3/playlist.m3u8 (playing)", phone.Launch());
            Assert.Contains("drawer nav_view2: open\n" + EmptyGuide + "rewarded", phone.Do("tap fab2"));
        }
    }
}
