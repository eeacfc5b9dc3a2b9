// Stand-in for Mono.Android: Android.Content.PM.PackageManager (system feature queries).
using System;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public const string FeaturePictureInPicture = "android.software.picture_in_picture";

        public bool HasSystemFeature(string featureName)
        {
            // A phone supports picture-in-picture; a TV (QUASABEX_IDIOM=TV) does not.
            return featureName == FeaturePictureInPicture
                && !string.Equals(Environment.GetEnvironmentVariable("QUASABEX_IDIOM"), "TV", StringComparison.OrdinalIgnoreCase);
        }
    }
}
