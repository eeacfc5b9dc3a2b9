// Stand-in for Mono.Android: Android.Views.View and ViewGroup, the native view tree the renderers build.
using Android.App;
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public ViewStates Visibility { get; set; } = ViewStates.Visible;

        public bool Focusable { get; set; }

        /// <summary>
        /// Only logs the flags and has no getter, unlike Android, where setting them changes the
        /// system bars and the value can be read back.
        /// </summary>
        public SystemUiFlags SystemUiVisibility
        {
            set => DeviceLog.Record("SystemUiVisibility: " + value);
        }

        public bool RequestFocus() => Focusable;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }
    }

    public sealed class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            DecorView = new Android.Widget.FrameLayout(context);
        }

        public View DecorView { get; }
    }

    public enum ViewStates
    {
        Visible = 0,
        Gone = 8,
    }

    [System.Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096,
    }
}
