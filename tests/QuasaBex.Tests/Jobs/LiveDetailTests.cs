/*
 * Walks a live channel's detail. While signed out, My list asks for sign-in, Message us opens a
 * browser, play opens the player and an episode opens its own detail. After carol signs in, My
 * list toggles between added and removed. The finally block empties her list whatever the outcome.
 */
using System.Threading.Tasks;
using Core.Ui.Prism.Business;
using Prism.Ioc;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class LiveDetailTests
    {
        [Fact]
        public async Task LiveDetailListsCatchupPlaysKeepsMyListAndOpensMessageUs()
        {
            using var app = await AppHarness.Start(account: "carol", waitFor: "Dhaka News 24");
            await app.Tap("Dhaka News 24", "Catch-up TV");
            await app.Until("Talk of the Town");

            // signed out, my list asks for sign-in first
            await app.Tap("My list", "This feature requires sign in");
            await app.Tap("Cancel");

            await app.Tap("Message us", "Browser: https://");
            await app.Tap("ic_play.png", "{MediaPlayerControl}");
            // Back must succeed so the next tap finds the detail's episodes again.
            Assert.True(TextScreen.Back());
            await app.Tap("News at Nine", "Creators: Dhaka News 24");
            Assert.True(TextScreen.Back());

            await JobsApp.SignInCarol(app);
            try
            {
                await app.Until("Catch-up TV");
                // (removing the last item of a list reads it back as not found: keep another one in it)
                await ContainerLocator.Container.Resolve<ITmdbService>().AddToMyList("Movie", "mv-1", JobsApp.Params());
                await app.Tap("My list", "Toast: Added to my list");
                // The icon shows the item's state: a tick when it is listed and a plus when it is
                // not.
                await app.Until("ic_tick.png");
                await app.Tap("My list", "Toast: Removed from my list");
                await app.Until("ic_plus.png");
            }
            finally
            {
                // Runs even when an assertion fails, so carol's list does not carry items into
                // later tests.
                await JobsApp.ClearMyList();
            }
        }
    }
}
