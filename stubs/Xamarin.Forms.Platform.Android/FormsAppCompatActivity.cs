// Stand-in for Xamarin.Forms.Platform.Android: FormsAppCompatActivity, the activity that hosts and starts a Forms application.
namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            application.SendStart();
        }
    }
}
