/*
 * Supplies Android phone behaviour for the shared platform service, acting on Xamarin.Essentials'
 * current activity. Landscape requests do nothing, and picture-in-picture is reported as
 * unsupported, yet it can still be entered where the device offers it. Toasts show briefly, and
 * the system bars are hidden or restored through the decor view's visibility flags.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Droid.Services;
using Core.Ui.Prism.Services;
using Droid.TV;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Droid.TV
{
    public class PlatformServiceAndroidPhone: IPlatformService
    {
        public void AllowLandscape()
        {
        }

        public void PreventLandscape()
        {
        }

        public bool IsPipModeSupported()
        {
            return false;
        }

        public void EnterPipMode()
        {
            var packageManager = Platform.CurrentActivity.PackageManager;
            // Entering picture-in-picture is attempted only when the device declares the feature,
            // using default parameters.
            if (packageManager.HasSystemFeature(PackageManager.FeaturePictureInPicture))
                Platform.CurrentActivity.EnterPictureInPictureMode(new Android.App.PictureInPictureParams.Builder().Build());
        }

        public void ShowToast(string msg)
        {
            Android.Widget.Toast.MakeText(Platform.CurrentActivity, msg, Android.Widget.ToastLength.Short).Show();
        }

        public void HideSystemUi()
        {
            SystemUiFlags flags;
            
            // SDK 28 and below use the plain hide flags, while newer SDKs add layout flags so
            // content lays out as if the bars were hidden and stays put when they appear.
            if ((int)Build.VERSION.SdkInt <= 28)
            {
                flags = SystemUiFlags.Immersive
                        | SystemUiFlags.Fullscreen
                        | SystemUiFlags.HideNavigation
                        | SystemUiFlags.LowProfile;
            }
            else
            {
                flags = SystemUiFlags.Immersive
                        | SystemUiFlags.LayoutFullscreen
                        | SystemUiFlags.LayoutHideNavigation
                        | SystemUiFlags.LayoutStable
                        | SystemUiFlags.Fullscreen
                        | SystemUiFlags.HideNavigation;
            }
            
            Platform.CurrentActivity
                .Window
                .DecorView
                .SystemUiVisibility = flags;
        }

        public void ShowSystemUi()
        {
            // Visible is the empty flag set, so assigning it clears every flag HideSystemUi set.
            Platform.CurrentActivity
                .Window
                .DecorView
                .SystemUiVisibility = SystemUiFlags.Visible;
        }
    }
   
}
