// Stand-in for Mono.Android: Android.Content.Context, the base of activities and what views are made with.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();
    }
}
