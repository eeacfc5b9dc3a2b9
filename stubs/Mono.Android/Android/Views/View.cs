// Stand-in for Mono.Android: Android.Views.View and ViewGroup, the native view tree the renderers build.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        private SystemUiFlags _systemUiVisibility;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public ViewGroup Parent { get; internal set; }

        public ViewStates Visibility { get; set; } = ViewStates.Visible;

        public bool Focusable { get; set; }

        public bool IsFocused { get; private set; }

        public SystemUiFlags SystemUiVisibility
        {
            get => _systemUiVisibility;
            set
            {
                _systemUiVisibility = value;
                DeviceLog.Record("SystemUiVisibility: " + value);
            }
        }

        public bool RequestFocus()
        {
            IsFocused = Focusable;
            return IsFocused;
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => _children[index];

        public virtual void AddView(View child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child))
                child.Parent = null;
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
        Invisible = 4,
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
