// Stand-in for Google Mobile Ads: ad requests, listeners, banner/interstitial/native loaders; every request fills a blank placeholder ad.
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Gms.Ads
{
    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    public sealed class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeInvalidRequest = 1;

        private AdRequest()
        {
        }

        public sealed class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }

        // Answers a request like the ad network would, after the call returns: no ad unit → invalid request, else a blank ad.
        internal static void Serve(string adUnitId, AdListener listener, System.Action onFilled)
        {
            // Every request with a non-empty ad unit succeeds here after 50 ms with a blank ad;
            // the real SDK fetches ads over the network and can fail for lack of fill or network
            // errors.
            Task.Run(async () =>
            {
                await Task.Delay(50);
                if (string.IsNullOrEmpty(adUnitId))
                {
                    listener?.OnAdFailedToLoad(ErrorCodeInvalidRequest);
                    return;
                }
                onFilled?.Invoke();
                DeviceLog.Record("Ad loaded: " + adUnitId);
                listener?.OnAdLoaded();
            });
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize MediumRectangle = new AdSize();

        private AdSize()
        {
        }
    }

    public class AdView : FrameLayout
    {
        public AdView(Context context) : base(context)
        {
        }

        public string AdUnitId { get; set; }

        public AdSize AdSize { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => AdRequest.Serve(AdUnitId, AdListener, null);

        /// <summary>
        /// Does nothing in this stub; the SDK's Destroy releases the ad view's resources.
        /// </summary>
        public void Destroy()
        {
        }
    }

    public sealed class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request) => AdRequest.Serve(AdUnitId, AdListener, () => IsLoaded = true);

        // The full-screen ad is shown and, on this device, closed by the user at once.
        public void Show()
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            DeviceLog.Show("Interstitial ad: " + AdUnitId);
            var listener = AdListener;
            Task.Run(() => listener?.OnAdClosed());
        }
    }

    public sealed class AdLoader : Java.Lang.Object
    {
        private readonly string _adUnitId;
        private readonly AdListener _listener;

        private AdLoader(string adUnitId, AdListener listener)
        {
            _adUnitId = adUnitId;
            _listener = listener;
        }

        public void LoadAd(AdRequest request) => AdRequest.Serve(_adUnitId, _listener, null);

        public sealed class Builder : Java.Lang.Object
        {
            private readonly string _adUnitId;
            private AdListener _listener;

            public Builder(Context context, string adUnitId)
            {
                _adUnitId = adUnitId;
            }

            public Builder WithAdListener(AdListener listener)
            {
                _listener = listener;
                return this;
            }

            public AdLoader Build() => new AdLoader(_adUnitId, _listener);
        }
    }
}
