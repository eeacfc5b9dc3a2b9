/*
 * Android renderer for the native ad control: the base receives its bindable properties, and
 * loading fills a FrameLayout native view with a native ad.
 */
using Android.Content;
using Android.Widget;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Renderers;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(NativeAdControl), typeof(NativeAdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class NativeAdControlRenderer : AdRenderer<NativeAdControl>
    {
        public NativeAdControlRenderer(Context ctx) : base(ctx, NativeAdControl.HasAdLoadedProperty,
            NativeAdControl.OnAdLoadedCommandProperty, NativeAdControl.PlacementIdProperty)
        {
        }

        protected override void LoadAd()
        {
            // The FrameLayout is created once and kept for later loads.
            if (Control == null)
            {
                SetNativeControl(new FrameLayout(Context));
            }
            LoadNative(Element.PlacementId);
        }
    }
}
