/*
 * Exercises three dialogs. A progress dialog is shown through the dialog service and blocks taps
 * until a navigation replaces it. The premium-content dialog's Get premium button opens a browser
 * login link that carries the current access token. The rate-us dialog is driven by the
 * first-launch date and launch count preferences. The last test sets those preferences before any
 * activity exists and then starts the app through Launch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Ui.Prism.Business;
using Droid.TV;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class DialogsTests
    {
        [Fact]
        public async Task ProgressDialogShowsItsMessageUntilTheNextNavigation()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            ContainerLocator.Container.Resolve<IDialogService>().ShowProgress("Acquiring license...");
            await app.Until("Acquiring license...");
            // The channel under the progress dialog must not take the tap while the dialog is up.
            Assert.False(TextScreen.Tap("Dhaka News 24"));
            await ContainerLocator.Container.Resolve<INavigationService>().NavigateAsync("LiveDetailPage",
                new NavigationParameters { { "contentId", "ch-dn24" }, { "title", "Dhaka News 24" } });
            // Until returns the screen once the detail's "Catch-up TV" shows, and the progress
            // message must be gone from it by then.
            Assert.DoesNotContain("Acquiring license...", await app.Until("Catch-up TV"));
        }

        [Fact]
        public async Task PremiumContentDialogGetPremiumOpensTheSubscriptionPage()
        {
            using var app = await AppHarness.Start(account: "alice", waitFor: "Dhaka News 24");
            await app.Tap("Account", "[Sign in]");
            await app.Tap("Sign in", "Login with Google");
            await app.Tap("Login with Google", "Alice Rahman");
            await app.Tap("Home", "Tigers Sports");
            await app.Tap("Tigers Sports", "Catch-up TV");
            await app.Tap("ic_play.png", "QuasaBex Premium");
            // The premium dialog must come up without the license step starting.
            Assert.DoesNotContain("Acquiring license", app.Screen);

            // Read just before the tap, so the URL below has to carry the token of the signed-in
            // session.
            var token = ContainerLocator.Container.Resolve<IAppService>().GetAccessToken();
            await app.Tap("Get premium");
            Assert.Contains(Browser.Opened, u => u.Contains("/account/loginfromapp?accessToken=" + token)
                && u.Contains("returnUrl=https%3A%2F%2Fwww.streaming.example%2Fsubscription%2Fintro"));
            await app.Tap("Skip");
            await app.Until(s => !s.Contains("QuasaBex Premium"), "the dialog closed");

            await app.Tap("left-arrow.png", "Dhaka News 24");
            await app.Tap("Account", "Sign out");
            await app.Tap("Sign out", "--- Confirm ---");
            await app.Tap("Yes", "[Sign in]");
        }

        [Fact]
        public async Task RateUsShowsAfterSevenDaysAndTenLaunchesAndLaterStartsOver()
        {
            await AppHarness.Configure();
            // Seven days since the first launch and a count of nine: the launch below is expected
            // to be the tenth, which meets both conditions named by the test.
            Preferences.Set("firstlaunch_date", DateTime.Today.AddDays(-7));
            Preferences.Set("launch_count", 9);
            using var app = await Launch("Rate our app");
            await app.Tap("Later");
            await app.Until(s => !s.Contains("Rate our app"), "the dialog closed");
            // Later removes both keys, so the count and the date start over on the next launch.
            Assert.False(Preferences.ContainsKey("firstlaunch_date"));
            Assert.False(Preferences.ContainsKey("launch_count"));
        }

        // Starts the app on the settings already configured (as a later launch of the same install).
        private static async Task<AppHarness> Launch(string waitFor)
        {
            var harness = new AppHarness();
            // Creates the activity with no saved state, after the test has already configured the
            // harness and set preferences.
            new MainActivity().PerformCreate(null);
            await harness.Until(waitFor);
            return harness;
        }
    }
}
