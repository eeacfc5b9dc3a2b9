/*
 * Checks the access token lifecycle across relaunches. A sign-in issued with a negative lifetime
 * is expired at once. The next start refreshes it and replaces the refresh token kept in secure
 * storage, after which the old refresh token is refused. A refused refresh instead clears both
 * tokens and shows a sign-out notice before the home page.
 */
using System;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Exceptions;
using Xamarin.Essentials;
using Xunit;

namespace QuasaBex.Tests.Rules
{
    public class TokenTests
    {
        [Fact]
        public async Task ExpiredAccessTokenIsRefreshedOnTheNextStartAndTheRefreshTokenRotates()
        {
            using var app = await AppHarness.Start(account: "bob", waitFor: "Dhaka News 24");
            var svcApp = RulesApp.Resolve<IAppService>();
            Assert.True(svcApp.HasAccessTokenExpired());
            // A lifetime of minus five seconds makes the issued access token expired the moment it
            // is stored.
            var issued = await RulesApp.SignIn(TimeSpan.FromSeconds(-5));
            Assert.True(svcApp.HasAccessTokenExpired());

            using var again = RulesApp.Relaunch();
            await again.Until("Dhaka News 24");
            svcApp = RulesApp.Resolve<IAppService>();
            // The home page can show before the refresh finishes, so the test polls until the
            // token is valid.
            await again.Until(_ => !svcApp.HasAccessTokenExpired(), "a fresh access token");
            var rotated = await SecureStorage.GetAsync(AppConstants.RefreshTokenStoreKey);
            Assert.False(string.IsNullOrEmpty(rotated));
            Assert.NotEqual(issued.RefreshToken, rotated);
            Assert.Equal("bob", svcApp.GetProfile().SubjectId);
            // Once rotated, the first refresh token is no longer accepted.
            await Assert.ThrowsAsync<RefreshTokenException>(() =>
                svcApp.RefreshToken(AppConstants.AndroidAppClientId, issued.RefreshToken));
        }

        [Fact]
        public async Task RefusedRefreshSignsOutWithANotice()
        {
            using var app = await AppHarness.Start(account: "bob", waitFor: "Dhaka News 24");
            await RulesApp.SignIn(TimeSpan.FromSeconds(-5));
            // Replaces the stored refresh token with one the server refuses.
            await SecureStorage.SetAsync(AppConstants.RefreshTokenStoreKey, "revoked-refresh-token");

            using var again = RulesApp.Relaunch();
            await again.Until("You have been signed out");
            // Both the refresh token and the access token are cleared.
            Assert.Null(await SecureStorage.GetAsync(AppConstants.RefreshTokenStoreKey));
            Assert.Null(RulesApp.Resolve<IAppService>().GetAccessToken());
            await again.Tap("OK");
            await again.Until("Dhaka News 24");
        }
    }
}
