using Android.App;
using Android.OS;
using Android.Views;
using Core.Ui.Prism;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Droid.TV
{
    public class TvMainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            LoadApplication(new App(new AndroidInitializer()));
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            switch (keyCode)
            {
                case Keycode.DpadUp:
                case Keycode.DpadDown:
                case Keycode.DpadLeft:
                case Keycode.DpadRight:
                case Keycode.DpadCenter:
                    MessagingCenter.Send(this, "show_controller");
                    break;
            }

            return base.OnKeyDown(keyCode, e);
        }
    }
}
