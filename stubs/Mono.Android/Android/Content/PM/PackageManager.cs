// Stand-in for Mono.Android: Android.Content.PM.PackageManager (system feature queries).
using System;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public const string FeaturePictureInPicture = "android.software.picture_in_picture";
        public const string FeatureLeanback = "android.software.leanback";

        public bool HasSystemFeature(string featureName)
        {
            // A phone supports picture-in-picture; a TV (QUASABEX_IDIOM=TV) is a leanback device.
            var tv = string.Equals(Environment.GetEnvironmentVariable("QUASABEX_IDIOM"), "TV", StringComparison.OrdinalIgnoreCase);
            return featureName == FeaturePictureInPicture ? !tv : featureName == FeatureLeanback && tv;
        }
    }
}
