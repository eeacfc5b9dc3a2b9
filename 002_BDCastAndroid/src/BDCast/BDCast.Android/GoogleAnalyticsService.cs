/*
 * Wraps the shared Google Analytics plugin tracker in static calls so app code can log screen
 * views, events, exceptions and a user-type value. Init must run first: it fills in the tracker
 * config, creates the tracker and logs an "app_launched" view. The other methods all send through
 * Current.Tracker, so they depend on Init having run.
 */
using Plugin.GoogleAnalytics;

namespace GoogleAnalytics
{
    public class GoogleAnalyticsService
    {
        public static void Init(string appVersion)
        {
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.TrackingId = "UA-XXXXXXXX-X";
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppId = "com.example.bdcast";
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppName = "com.example.bdcast";
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppVersion = appVersion;
            // The config values are set before this call, which builds the tracker from them.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.InitTracker();
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendView("app_launched");
        }
        
        public static void SendView(string screenName) {
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendView(screenName);
        }

        public static void SendPlayEvent(string category, string action, string label) {
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendEvent(category, action, label);
        }

        public static void SendException(string description) {
            // Passing false reports the exception as non-fatal.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendException(description, false);
        }

        public static void SetUserType(string userType) {
            // Stores userType in custom dimension slot 1.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SetCustomDimension(1, userType);
        }
    }
}
