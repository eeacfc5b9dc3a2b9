/*
 * Android renderer for AdControl: the shared ad renderer base receives the control's bindable
 * properties, and LoadAd chooses banner or native loading by the element's ad type.
 */
using Android.Content;
using Android.Widget;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Renderers;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(AdControl), typeof(AdControlRenderer))]

namespace Droid.TV.Renderers
{
    public class AdControlRenderer : AdRenderer<AdControl>
    {
        public AdControlRenderer(Context ctx) : base(ctx, AdControl.HasAdLoadedProperty,
            AdControl.OnAdLoadedCommandProperty, AdControl.AdTypeProperty, AdControl.PlacementIdProperty)
        {
        }

        protected override void LoadAd()
        {
            switch (Element.AdType)
            {
                case AdControlType.Banner:
                    LoadBanner(Element.PlacementId, Element.AdSize);
                    break;
                // A new FrameLayout becomes the native view before each native load. Ad types
                // other than banner and native load nothing.
                case AdControlType.Native:
                    SetNativeControl(new FrameLayout(Context));
                    LoadNative(Element.PlacementId);
                    break;
            }
        }
    }
}
