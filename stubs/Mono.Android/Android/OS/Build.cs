// Stand-in for Mono.Android: Android.OS.Build.VERSION and the API levels it reports.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        R = 30,
    }

    public static class Build
    {
        public static class VERSION
        {
            // The device stand-in reports Android 11.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }
}
