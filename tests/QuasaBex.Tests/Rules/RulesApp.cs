using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Models;
using Droid.TV;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuasaBex.Tests.Rules
{
    // What the rule tests share: the started app's services, request parameters, sign-in as the login page does it,
    // a relaunch over the same app data, and the page on top.
    internal static class RulesApp
    {
        public static T Resolve<T>()
        {
            return ContainerLocator.Container.Resolve<T>();
        }

        /// <summary>
        /// Fixed client values. The access token defaults to the app's current one, which may be
        /// null when signed out.
        /// </summary>
        public static ApiRequestParameters Params(string accessToken = null)
        {
            return new ApiRequestParameters("QuasaBex/tests", "android-phone", "rules-device", AppInfo.BuildString,
                null, accessToken ?? Resolve<IAppService>().GetAccessToken());
        }

        // Signs the harness's account in with the provider token of the sign-in stand-in, and keeps the tokens as LoginPageViewModel does.
        public static async Task<SigninResult> SignIn(TimeSpan? tokenLifetime = null)
        {
            var lifetime = QuasaBex.Server.Backend.AccessTokenLifetime;
            try
            {
                QuasaBex.Server.Backend.AccessTokenLifetime = tokenLifetime ?? lifetime;
                var svcApp = Resolve<IAppService>();
                var auth = await WebAuthenticator.AuthenticateAsync(
                    new Uri(svcApp.GetAppConfig().GetAbsoluteIdentityUrl("/account/externallogin?provider=Facebook")),
                    new Uri("streamapp://streamapp.example/signin"));
                var result = await svcApp.SignIn(Params(), Loginprovider.Facebook, auth.AccessToken, AppConstants.AndroidAppClientId);
                await svcApp.SaveAccessToken(result.AccessToken);
                await SecureStorage.SetAsync(AppConstants.RefreshTokenStoreKey, result.RefreshToken);
                return result;
            }
            finally
            {
                QuasaBex.Server.Backend.AccessTokenLifetime = lifetime;
            }
        }

        // Starts the app again over the app data of the last start (a later launch of the same install).
        public static AppHarness Relaunch(bool tv = false)
        {
            var harness = new AppHarness();
            (tv ? (Android.App.Activity)new TvMainActivity() : new MainActivity()).PerformCreate(null);
            return harness;
        }

        /// <summary>
        /// Walks from the top modal page, or the main page, through the current pages of navigation
        /// and tabbed pages. Any other page ends the walk.
        /// </summary>
        public static Page Top()
        {
            var root = Application.Current.MainPage;
            var page = root.Navigation.ModalStack.LastOrDefault() ?? root;
            while (true)
            {
                var next = page is NavigationPage nav ? nav.CurrentPage
                    : page is TabbedPage tabs ? tabs.CurrentPage
                    : null;
                if (next == null)
                {
                    return page;
                }
                page = next;
            }
        }
    }
}
