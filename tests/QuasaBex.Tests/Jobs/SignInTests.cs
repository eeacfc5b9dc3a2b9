/*
 * Signs in with Google and then Facebook, checking the profile's provider, that the token has not
 * expired, and the refresh token in secure storage, which sign-out removes. A second test has the
 * Google login fail: the error text shows, no profile is kept and a TaskCanceledException is among
 * the reported errors. SignIn starts from the Account tab, and SignOut from the page holding the
 * Sign out button.
 */
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Microsoft.AppCenter.Crashes;
using Prism.Ioc;
using Xamarin.Essentials;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class SignInTests
    {
        private static async Task SignIn(AppHarness app, string provider)
        {
            await app.Tap("Account", "[Sign in]");
            await app.Tap("Sign in", $"Login with {provider}");
            await app.Tap($"Login with {provider}", "Alice Rahman");
        }

        private static async Task SignOut(AppHarness app)
        {
            await app.Tap("Sign out", "--- Confirm ---");
            await app.Tap("Yes");
            // Both conditions must hold, so the wait is not met while the name is still shown next
            // to the Sign in text.
            await app.Until(s => s.Contains("[Sign in]") && !s.Contains("Alice Rahman"), "signed out");
        }

        [Fact]
        public async Task SignsInWithGoogleAndFacebookAndSignsOut()
        {
            using var app = await AppHarness.Start(account: "alice", waitFor: "Dhaka News 24");
            var svcApp = ContainerLocator.Container.Resolve<IAppService>();

            await SignIn(app, "Google");
            Assert.Equal("google", svcApp.GetProfile().Provider);
            Assert.False(svcApp.HasAccessTokenExpired());
            // A refresh token must be stored while signed in; after sign-out the same key reads
            // null.
            Assert.NotNull(await SecureStorage.GetAsync(AppConstants.RefreshTokenStoreKey));
            await SignOut(app);
            Assert.Null(svcApp.GetProfile());
            Assert.Null(await SecureStorage.GetAsync(AppConstants.RefreshTokenStoreKey));

            // SignIn is not reused here because the page already shows Sign in after signing out.
            await app.Tap("Sign in", "Login with Facebook");
            await app.Tap("Login with Facebook", "Alice Rahman");
            Assert.Equal("facebook", svcApp.GetProfile().Provider);
            await SignOut(app);
        }

        [Fact]
        public async Task CancelledSignInShowsAnErrorAndReportsIt()
        {
            // No account is given here, and the Google login below ends in the error text.
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            await app.Tap("Account", "[Sign in]");
            await app.Tap("Sign in", "Login with Google");
            await app.Tap("Login with Google", "There was an error");
            Assert.Null(ContainerLocator.Container.Resolve<IAppService>().GetProfile());
            // Crashes.Errors is locked while it is searched.
            lock (Crashes.Errors)
            {
                Assert.Contains(Crashes.Errors, e => e.Error is TaskCanceledException);
            }
        }
    }
}
