// Stand-in for Mono.Android: Android.App.Activity and PictureInPictureParams.
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        public Window Window { get; }

        public Activity()
        {
            Window = new Window(this);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // The device stand-in's entry point: what Android does when it starts the activity.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>
        /// Always returns true and only writes a log line; on Android the call can return false and
        /// the activity's mode changes.
        /// </summary>
        public bool EnterPictureInPictureMode(PictureInPictureParams @params)
        {
            DeviceLog.Record("PictureInPicture: entered");
            return true;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e) => e.Action == KeyEventActions.Down && OnKeyDown(e.KeyCode, e);

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
    }

    public sealed class PictureInPictureParams : Java.Lang.Object
    {
        public sealed class Builder : Java.Lang.Object
        {
            public PictureInPictureParams Build() => new PictureInPictureParams();
        }
    }
}
