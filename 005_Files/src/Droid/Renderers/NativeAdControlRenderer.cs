using System.ComponentModel;
using Android.Content;
using Android.Gms.Ads;
using Android.Widget;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Advertising;
using Droid.TV.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeAdControl), typeof(NativeAdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class NativeAdControlRenderer : ViewRenderer<NativeAdControl, FrameLayout>
    {
        private readonly Context _ctx;

        public NativeAdControlRenderer(Context ctx) : base(ctx)
        {
            _ctx = ctx;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NativeAdControl> args)
        {
            base.OnElementChanged(args);

            if (args.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new FrameLayout(_ctx));
                }
                LoadAd();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(sender, args);
            if (args.PropertyName == NativeAdControl.PlacementIdProperty.PropertyName && !Element.HasAdLoaded)
            {
                LoadAd();
            }
        }

        private void LoadAd()
        {
            var adLoader = new AdLoader.Builder(_ctx, Element.PlacementId)
                .WithAdListener(new AdmobAdListener(OnAdCompleted, AdmobAdListener.AdmobAdType.Native))
                .Build();
            adLoader.LoadAd(new AdRequest.Builder().Build());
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
