/*
 * Holds fixed string values: client identifiers for each app platform, and keys for stored
 * preferences, tokens, profile properties and store ids. Every member is a static
 * expression-bodied property, so each read returns the same literal and nothing can reassign it.
 */
namespace Core.Domain.Constants
{
    public class AppConstants
    {
        public static string AndroidAppClientId => "com.example.quasabex.droid";
        public static string AndroidTvClientId => "com.example.quasabex.tv";
        public static string UwpAppClientId => "com.example.quasabex.uwp";
        public static string FacebookAppClientId => "FACEBOOK_APP_ID";

        /// <summary>
        /// Lookup keys; anything saved under one of these is only found again while the string
        /// stays the same.
        /// </summary>
        public static string RefreshTokenStoreKey => "refresh_token";
        public static string InstallIdPrefKey => "install-id";
        public static string IamTriggerKey => "iam";
        public static string LanguagePrefKey => "pref_lan";
        public static string DisableDisclaimerPrefKey => "pref_disable_disclaimer";

        public static string CustomPropUserTypeKey => "user-profile";
        public static string AccessTokenDbKey => "access_token";

        public static string WindowsStoreAppId => "WINDOWS_STORE_APP_ID";
    }
}
