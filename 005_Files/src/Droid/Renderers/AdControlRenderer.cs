using System.ComponentModel;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Advertising;
using Droid.TV.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdControl), typeof(AdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class AdControlRenderer : ViewRenderer<AdControl, FrameLayout>
    {
        private readonly Context _ctx;

        public AdControlRenderer(Context ctx) : base(ctx)
        {
            _ctx = ctx;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AdControl> args)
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
            if ((args.PropertyName == AdControl.AdTypeProperty.PropertyName
                 || args.PropertyName == AdControl.PlacementIdProperty.PropertyName) && !Element.HasAdLoaded)
            {
                LoadAd();
            }
        }

        private void LoadAd()
        {
            var request = new AdRequest.Builder().Build();
            switch (Element.AdType)
            {
                case AdControlType.Banner:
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
                    adView.LoadAd(request);
                    break;
                }
                case AdControlType.Native:
                {
                    SetNativeControl(new FrameLayout(_ctx));
                    new AdLoader.Builder(_ctx, Element.PlacementId)
                        .WithAdListener(new AdmobAdListener(OnAdCompleted, AdmobAdListener.AdmobAdType.Native))
                        .Build()
                        .LoadAd(request);
                    break;
                }
            }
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
