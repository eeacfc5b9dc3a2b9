// Stand-in for Mono.Android: Android.Widget.Toast; a shown toast goes to the device log (and so to the screen).
using Android.App;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
    }

    public sealed class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => DeviceLog.Show("Toast: " + _text);
    }
}
