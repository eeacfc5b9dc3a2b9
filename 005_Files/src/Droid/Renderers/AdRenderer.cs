using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using Droid.TV.Advertising;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Droid.TV.Renderers
{
    // What the ad controls' renderers share: the ad loads when the control is shown, and again when a property in
    // reloadOn changes before one has loaded; the control then learns whether it loaded and runs its command if so.
    public abstract class AdRenderer<TAd> : ViewRenderer<TAd, FrameLayout> where TAd : View
    {
        private readonly Context _ctx;
        private readonly BindableProperty _hasAdLoaded;
        private readonly BindableProperty _onAdLoadedCommand;
        private readonly BindableProperty[] _reloadOn;
        /// <summary>
        /// Number of the latest load. Each load captures its own number, so OnAdCompleted can drop
        /// answers from superseded loads.
        /// </summary>
        private int _load;

        protected AdRenderer(Context ctx, BindableProperty hasAdLoaded, BindableProperty onAdLoadedCommand,
            params BindableProperty[] reloadOn) : base(ctx)
        {
            _ctx = ctx;
            _hasAdLoaded = hasAdLoaded;
            _onAdLoadedCommand = onAdLoadedCommand;
            _reloadOn = reloadOn;
        }

        protected abstract void LoadAd();

        protected override void OnElementChanged(ElementChangedEventArgs<TAd> args)
        {
            base.OnElementChanged(args);

            if (args.NewElement != null)
            {
                LoadAd();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(sender, args);
            // Once an ad has loaded, changes to these properties no longer replace it.
            if (_reloadOn.Any(p => p.PropertyName == args.PropertyName) && !(bool)Element.GetValue(_hasAdLoaded))
            {
                LoadAd();
            }
        }

        protected void LoadBanner(string placementId, Core.Ui.Prism.Views.Controls.AdSize size)
        {
            var load = ++_load;
            var adView = new AdView(_ctx)
            {
                AdUnitId = placementId,
                AdSize = size == Core.Ui.Prism.Views.Controls.AdSize.Medium
                    ? Android.Gms.Ads.AdSize.MediumRectangle
                    : Android.Gms.Ads.AdSize.Banner,
                AdListener = new AdmobAdListener(loaded => OnAdCompleted(load, loaded), AdmobAdListener.AdmobAdType.Banner)
            };
            (Control as AdView)?.Destroy();
            // The banner destroyed just above may still answer, but it carries an older load
            // number.
            SetNativeControl(adView);
            adView.LoadAd(new AdRequest.Builder().Build());
        }

        // A native ad goes into the empty frame the renderer set as its control.
        protected void LoadNative(string placementId)
        {
            // Banners and native ads share one counter, so a native load also supersedes a pending
            // banner.
            var load = ++_load;
            new AdLoader.Builder(_ctx, placementId)
                .WithAdListener(new AdmobAdListener(loaded => OnAdCompleted(load, loaded), AdmobAdListener.AdmobAdType.Native))
                .Build()
                .LoadAd(new AdRequest.Builder().Build());
        }

        /// <summary>
        /// Only a banner's AdView is destroyed. A native ad's frame is not an AdView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            (Control as AdView)?.Destroy();
            base.Dispose(disposing);
        }

        // Only the latest load counts: an earlier one (e.g. made before the placement was bound) may answer after it.
        private void OnAdCompleted(int load, bool loaded)
        {
            // Listener callbacks may arrive off the UI thread, so the element is only touched on
            // the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Element is null once the renderer is detached, and such late answers are
                // dropped.
                if (Element == null || load != _load) return;
                Element.SetValue(_hasAdLoaded, loaded);
                if (loaded)
                {
                    ((ICommand)Element.GetValue(_onAdLoadedCommand))?.Execute(null);
                }
            });
        }
    }
}
