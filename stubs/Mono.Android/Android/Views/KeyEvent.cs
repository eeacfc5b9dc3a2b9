// Stand-in for Mono.Android: Android.Views.KeyEvent and the key codes of a TV remote.
namespace Android.Views
{
    public enum Keycode
    {
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        DpadCenter = 23,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public sealed class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
