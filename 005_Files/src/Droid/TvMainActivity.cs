using Android.Views;
using Xamarin.Forms;

namespace Droid.TV
{
    // The Android TV activity: starts the app as MainActivity does; a D-pad key shows the player's controller.
    public class TvMainActivity : MainActivity
    {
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
