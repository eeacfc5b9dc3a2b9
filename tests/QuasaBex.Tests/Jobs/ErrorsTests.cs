/*
 * Checks two error paths. Started offline, opening a channel shows the no-internet page; clearing
 * QUASABEX_NETWORK before Retry lets the same detail load. An unsupported title shows the server's
 * message together with the store button.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class ErrorsTests
    {
        [Fact]
        public async Task NoInternetShowsTheErrorPageAndRetryGoesBackOnline()
        {
            using var app = await AppHarness.Start(offline: true, waitFor: "Dhaka News 24");
            await app.Tap("Dhaka News 24", "No internet connection");
            // Cleared before Retry, so the retry has the network back and reaches the detail.
            Environment.SetEnvironmentVariable("QUASABEX_NETWORK", null);
            var screen = await app.Tap("Retry", "Catch-up TV");
            Assert.DoesNotContain("No internet connection", screen);
        }

        [Fact]
        public async Task UnsupportedContentShowsTheServerMessageWithTheStoreButton()
        {
            using var app = await AppHarness.Start(waitFor: "Retro Reel");
            await app.Tap("Retro Reel", "Message us");
            await app.Tap("ic_play.png", "This content is not supported by this app.");
            Assert.Contains("Update from Google Play", app.Screen);
        }
    }
}
