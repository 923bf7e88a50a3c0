// Stand-in for Google Play services Ads: no ad service; ads count their requests, load when asked and record when they are shown.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }
    }

    public class AdView : ViewGroup
    {
        public int Requests { get; private set; }

        /// <summary>
        /// Only counts the call, while Google's AdView fetches and displays an ad.
        /// </summary>
        public void LoadAd(AdRequest request) => Requests++;
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }
        public int Shown { get; private set; }

        /// <summary>
        /// Marks the ad loaded at once without calling AdListener, while Google's loads over the
        /// network in the background.
        /// </summary>
        public void LoadAd(AdRequest request) => IsLoaded = true;

        public void Show()
        {
            IsLoaded = false;
            Shown++;
        }
    }

    public static class MobileAds
    {
        private static readonly ConditionalWeakTable<Context, RewardedVideoAd> Ads = new ConditionalWeakTable<Context, RewardedVideoAd>();

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => Ads.GetValue(context, c => new RewardedVideoAd());
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }
        void LoadAd(string adUnitId, AdRequest adRequest);
        void Show();
    }

    public class RewardedVideoAd : IRewardedVideoAd
    {
        public bool IsLoaded { get; private set; }
        public int Shown { get; private set; }

        public void LoadAd(string adUnitId, AdRequest adRequest) => IsLoaded = true;

        public void Show()
        {
            IsLoaded = false;
            Shown++;
        }
    }
}
