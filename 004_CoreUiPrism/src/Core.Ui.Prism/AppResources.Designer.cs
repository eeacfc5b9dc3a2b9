// Static accessors for AppResources.resx (what the resx designer would generate).
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Core.Ui.Prism
{
    public class AppResources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ??= new ResourceManager("Core.Ui.Prism.AppResources", typeof(AppResources).GetTypeInfo().Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Retry => ResourceManager.GetString("Retry", Culture);
        public static string PlayOnWeb => ResourceManager.GetString("PlayOnWeb", Culture);
        public static string LiveTv => ResourceManager.GetString("LiveTv", Culture);
        public static string LiveEvents => ResourceManager.GetString("LiveEvents", Culture);
        public static string Radio => ResourceManager.GetString("Radio", Culture);
        public static string Ondemand => ResourceManager.GetString("Ondemand", Culture);
        public static string MyList => ResourceManager.GetString("MyList", Culture);
        public static string MyListIcon => ResourceManager.GetString("MyListIcon", Culture);
        public static string Live => ResourceManager.GetString("Live", Culture);
        public static string Home => ResourceManager.GetString("Home", Culture);
        public static string Fetching => ResourceManager.GetString("Fetching", Culture);
        public static string Account => ResourceManager.GetString("Account", Culture);
        public static string NoChromecast => ResourceManager.GetString("NoChromecast", Culture);
        public static string PlayOn => ResourceManager.GetString("PlayOn", Culture);
        public static string Confirm => ResourceManager.GetString("Confirm", Culture);
        public static string StopCasting => ResourceManager.GetString("StopCasting", Culture);
        public static string Yes => ResourceManager.GetString("Yes", Culture);
        public static string No => ResourceManager.GetString("No", Culture);
        public static string Ok => ResourceManager.GetString("Ok", Culture);
        public static string Cancel => ResourceManager.GetString("Cancel", Culture);
        public static string PlayingOnDevice => ResourceManager.GetString("PlayingOnDevice", Culture);
        public static string ReadyToCastOn => ResourceManager.GetString("ReadyToCastOn", Culture);
        public static string OpeningOnDevice => ResourceManager.GetString("OpeningOnDevice", Culture);
        public static string QuasaBexPrivacyPolicy => ResourceManager.GetString("QuasaBexPrivacyPolicy", Culture);
        public static string ThirdPartyWebsite => ResourceManager.GetString("ThirdPartyWebsite", Culture);
        public static string Settings => ResourceManager.GetString("Settings", Culture);
        public static string Language => ResourceManager.GetString("Language", Culture);
        public static string Device => ResourceManager.GetString("Device", Culture);
        public static string Serial => ResourceManager.GetString("Serial", Culture);
        public static string NoItems => ResourceManager.GetString("NoItems", Culture);
        public static string NoInternet => ResourceManager.GetString("NoInternet", Culture);
        public static string CantReachQuasabex => ResourceManager.GetString("CantReachQuasabex", Culture);
        public static string UnexpectedError => ResourceManager.GetString("UnexpectedError", Culture);
        public static string Episodes => ResourceManager.GetString("Episodes", Culture);
        public static string MoreLikeThis => ResourceManager.GetString("MoreLikeThis", Culture);
        public static string CatchupWithThese => ResourceManager.GetString("CatchupWithThese", Culture);
        public static string NewArrivals => ResourceManager.GetString("NewArrivals", Culture);
        public static string LatestTvShows => ResourceManager.GetString("LatestTvShows", Culture);
        public static string LatestMovies => ResourceManager.GetString("LatestMovies", Culture);
        public static string OldIsGold => ResourceManager.GetString("OldIsGold", Culture);
        public static string Like => ResourceManager.GetString("Like", Culture);
        public static string Dislike => ResourceManager.GetString("Dislike", Culture);
        public static string NoItemsInYourList => ResourceManager.GetString("NoItemsInYourList", Culture);
        public static string LooksLikeYouHaventAddedAnyItemYet => ResourceManager.GetString("LooksLikeYouHaventAddedAnyItemYet", Culture);
        public static string WatchThisVideo => ResourceManager.GetString("WatchThisVideo", Culture);
        public static string CastThisVideo => ResourceManager.GetString("CastThisVideo", Culture);
        public static string EnjoyQuasabex => ResourceManager.GetString("EnjoyQuasabex", Culture);
        public static string AgreeTerms => ResourceManager.GetString("AgreeTerms", Culture);
        public static string GetPremium => ResourceManager.GetString("GetPremium", Culture);
        public static string QuasabexPremium => ResourceManager.GetString("QuasabexPremium", Culture);
        public static string VisitWebToGetPremium => ResourceManager.GetString("VisitWebToGetPremium", Culture);
        public static string Skip => ResourceManager.GetString("Skip", Culture);
        public static string YouHaveBeenSignedOut => ResourceManager.GetString("YouHaveBeenSignedOut", Culture);
        public static string SignedOutReasonNoSub => ResourceManager.GetString("SignedOutReasonNoSub", Culture);
        public static string MessageUs => ResourceManager.GetString("MessageUs", Culture);
        public static string ContactUs => ResourceManager.GetString("ContactUs", Culture);
        public static string StartsIn => ResourceManager.GetString("StartsIn", Culture);
        public static string LiveEnded => ResourceManager.GetString("LiveEnded", Culture);
        public static string LiveNow => ResourceManager.GetString("LiveNow", Culture);
        public static string RateOurApp => ResourceManager.GetString("RateOurApp", Culture);
        public static string RateIfEnjoyApp => ResourceManager.GetString("RateIfEnjoyApp", Culture);
        public static string RatedAlready => ResourceManager.GetString("RatedAlready", Culture);
        public static string NoThanks => ResourceManager.GetString("NoThanks", Culture);
        public static string Later => ResourceManager.GetString("Later", Culture);
        public static string RateNow => ResourceManager.GetString("RateNow", Culture);
        public static string AcquiringLicense => ResourceManager.GetString("AcquiringLicense", Culture);
        public static string AddedToMyList => ResourceManager.GetString("AddedToMyList", Culture);
        public static string BDCastPrivacyPolicy => ResourceManager.GetString("BDCastPrivacyPolicy", Culture);
        public static string CatchupTv => ResourceManager.GetString("CatchupTv", Culture);
        public static string Creators => ResourceManager.GetString("Creators", Culture);
        public static string Director => ResourceManager.GetString("Director", Culture);
        public static string Dismiss => ResourceManager.GetString("Dismiss", Culture);
        public static string ErrorGettingMyListItems => ResourceManager.GetString("ErrorGettingMyListItems", Culture);
        public static string FeatureRequiresSignin => ResourceManager.GetString("FeatureRequiresSignin", Culture);
        public static string MultipleSeasons => ResourceManager.GetString("MultipleSeasons", Culture);
        public static string NeedLogin => ResourceManager.GetString("NeedLogin", Culture);
        public static string OneSeason => ResourceManager.GetString("OneSeason", Culture);
        public static string RemovedFromMyList => ResourceManager.GetString("RemovedFromMyList", Culture);
        public static string SignIn => ResourceManager.GetString("SignIn", Culture);
        public static string SignOut => ResourceManager.GetString("SignOut", Culture);
        public static string SorryCouldntUpdateYourList => ResourceManager.GetString("SorryCouldntUpdateYourList", Culture);
        public static string Starring => ResourceManager.GetString("Starring", Culture);
        public static string ThanksWeGotThat => ResourceManager.GetString("ThanksWeGotThat", Culture);
        public static string ThereWasAnError => ResourceManager.GetString("ThereWasAnError", Culture);
        public static string VersionNotSupported => ResourceManager.GetString("VersionNotSupported", Culture);
        public static string WarningOldRes => ResourceManager.GetString("WarningOldRes", Culture);
        public static string CastNotSupported => ResourceManager.GetString("CastNotSupported", Culture);
        public static string ConfirmLogout => ResourceManager.GetString("ConfirmLogout", Culture);
    }
}
