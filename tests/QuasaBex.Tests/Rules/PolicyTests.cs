/*
 * Checks what the app shows for distinct API failures: a signed-out viewer opening non-public
 * content, a signed-in viewer without premium on phone and TV, a build below the server's minimum,
 * and an API nobody listens on, both offline and online.
 */
using System;
using System.Threading.Tasks;
using QuasaBex.Server;
using Xunit;

namespace QuasaBex.Tests.Rules
{
    // ViewModelBase's policies: what the app shows for each failure of an API call.
    public class PolicyTests
    {
        [Fact]
        public async Task SignedOutViewerOfNonPublicContentIsAskedToSignIn()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            // The second argument of Tap is the text awaited after the tap, so each step runs only
            // once the previous screen is up.
            await app.Tap("Cricket: Tigers vs Lions", "Please sign in to continue");
            await app.Tap("Sign in", "Login with Facebook");
        }

        [Fact]
        public async Task PremiumContentShowsThePremiumDialogOnPhoneAndAnAlertOnTv()
        {
            using (var app = await AppHarness.Start(account: "bob", waitFor: "Dhaka News 24"))
            {
                await RulesApp.SignIn();
                await app.Tap("Cricket: Tigers vs Lions", "Get premium");
                // Once signed in, the premium item no longer asks for sign-in.
                Assert.DoesNotContain("Please sign in to continue", app.Screen);
            }

            using var tv = await AppHarness.Start(tv: true, account: "bob", waitFor: "PREMIUM");
            await RulesApp.SignIn();
            // On TV, the premium notice is a text alert pointing to the website, without the
            // phone's Get premium button.
            var screen = await tv.Tap("PREMIUM", "--- QuasaBex Premium ---");
            Assert.Contains("Visit our website to get premium", screen);
            Assert.DoesNotContain("Get premium", screen);
        }

        [Fact]
        public async Task OutdatedBuildLeadsToTheErrorPageWithTheStoreButton()
        {
            var minimumBuild = Backend.MinimumBuild;
            // int.MaxValue puts every build below the minimum.
            Backend.MinimumBuild = int.MaxValue;
            try
            {
                using var app = await AppHarness.Start(waitFor: "This version of the app is no longer supported");
                // The store button opens the browser, and the screen then shows the opened
                // address, which must contain /store.
                var screen = await app.Tap("Update from Google Play", "» Browser: ");
                Assert.Contains("/store", screen);
            }
            finally
            {
                // Restores the shared static value for later tests.
                Backend.MinimumBuild = minimumBuild;
            }
        }

        [Fact]
        public async Task UnreachableApiShowsNoInternetWhenOfflineElseCantReach()
        {
            // nothing listens on port 1 (a freed ephemeral port may be taken by another server meanwhile)
            const string deadApi = "http://127.0.0.1:1";

            try
            {
                // With the network off and the API unreachable, the app must show the no-internet
                // message. The same API with the network on gives the can't-reach message.
                await AppHarness.Configure(offline: true);
                // Set before each relaunch so the new start uses the dead address.
                Environment.SetEnvironmentVariable("QUASABEX_API", deadApi);
                using (var app = RulesApp.Relaunch())
                {
                    await app.Until("No internet connection");
                }

                await AppHarness.Configure();
                Environment.SetEnvironmentVariable("QUASABEX_API", deadApi);
                using (var app = RulesApp.Relaunch())
                {
                    await app.Until("Can't reach QuasaBex right now");
                }
            }
            finally
            {
                // Puts the harness's API address back so later tests reach the server.
                Environment.SetEnvironmentVariable("QUASABEX_API", AppHarness.ApiUrl);
            }
        }
    }
}
