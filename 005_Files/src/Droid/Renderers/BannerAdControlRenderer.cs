using System.ComponentModel;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Advertising;
using Droid.TV.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BannerAdControl), typeof(BannerAdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class BannerAdControlRenderer : ViewRenderer<BannerAdControl, FrameLayout>
    {
        private readonly Context _ctx;

        public BannerAdControlRenderer(Context ctx) : base(ctx)
        {
            _ctx = ctx;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<BannerAdControl> args)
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
            if (args.PropertyName == BannerAdControl.PlacementIdProperty.PropertyName && !Element.HasAdLoaded)
            {
                LoadAd();
            }
        }

        private void LoadAd()
        {
            var adView = new AdView(_ctx)
            {
                AdUnitId = Element.PlacementId,
                AdSize = Element.AdSize == Core.Ui.Prism.Views.Controls.AdSize.Medium
                    ? Android.Gms.Ads.AdSize.MediumRectangle
                    : Android.Gms.Ads.AdSize.Banner,
                AdListener = new AdmobAdListener(OnAdCompleted, AdmobAdListener.AdmobAdType.Banner)
            };
            SetNativeControl(adView);
            adView.LoadAd(new AdRequest.Builder().Build());
        }

        private void OnAdCompleted(bool loaded)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Element == null) return;
                Element.HasAdLoaded = loaded;
                if (loaded)
                {
                    Element.OnAdLoadedCommand?.Execute(null);
                }
            });
        }
    }
}
