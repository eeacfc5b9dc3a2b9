// Static accessors for AppResources.resx (what the resx designer would generate).
using System.Resources;

namespace Core.Ui.Prism
{
    public class AppResources
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Core.Ui.Prism.AppResources", typeof(AppResources).Assembly);

        public static string Confirm => ResourceManager.GetString("Confirm");
        public static string Yes => ResourceManager.GetString("Yes");
        public static string No => ResourceManager.GetString("No");
        public static string Ok => ResourceManager.GetString("Ok");
        public static string Cancel => ResourceManager.GetString("Cancel");
        public static string NoInternet => ResourceManager.GetString("NoInternet");
        public static string Episodes => ResourceManager.GetString("Episodes");
        public static string MoreLikeThis => ResourceManager.GetString("MoreLikeThis");
        public static string LatestTvShows => ResourceManager.GetString("LatestTvShows");
        public static string LatestMovies => ResourceManager.GetString("LatestMovies");
        public static string SignIn => ResourceManager.GetString("SignIn");
        public static string CastNotSupported => ResourceManager.GetString("CastNotSupported");
        public static string ConfirmLogout => ResourceManager.GetString("ConfirmLogout");
    }
}
