// Stand-in for Mono.Android: Android.OS.Bundle, the saved-state bag given to OnCreate.
namespace Android.OS
{
    /// <summary>
    /// No members, so nothing can be put in or read back, unlike Android's Bundle.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }
}
