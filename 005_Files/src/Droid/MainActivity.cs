/*
 * Android entry activity: it initializes Xamarin.Forms and Xamarin.Essentials with the activity,
 * then loads App with the Android initializer; both inits must come before LoadApplication.
 */
using Android.App;
using Android.OS;
using Core.Ui.Prism;
using Xamarin.Forms.Platform.Android;

namespace Droid.TV
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            LoadApplication(new App(new AndroidInitializer()));
        }
    }
}
