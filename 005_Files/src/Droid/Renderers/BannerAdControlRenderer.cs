/*
 * Android renderer for the banner ad control: the ad renderer base receives its bindable
 * properties, and every load requests a banner with the element's placement id and size.
 */
using Android.Content;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Renderers;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(BannerAdControl), typeof(BannerAdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class BannerAdControlRenderer : AdRenderer<BannerAdControl>
    {
        public BannerAdControlRenderer(Context ctx) : base(ctx, BannerAdControl.HasAdLoadedProperty,
            BannerAdControl.OnAdLoadedCommandProperty, BannerAdControl.PlacementIdProperty)
        {
        }

        protected override void LoadAd() => LoadBanner(Element.PlacementId, Element.AdSize);
    }
}
