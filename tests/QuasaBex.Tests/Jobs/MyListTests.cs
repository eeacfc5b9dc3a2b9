/*
 * Fills carol's list with one live channel, one movie and one show through the service. A relaunch
 * then loads them in the My list tab, where the Live heading must precede the channel and On
 * demand must precede the titles. After the finally block empties the list, signing out makes My
 * list report an error.
 */
using System.Threading.Tasks;
using Core.Ui.Prism.Business;
using Prism.Ioc;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class MyListTests
    {
        [Fact]
        public async Task MyListGroupsLiveAndOndemandItemsAndSaysSoWhenSignedOut()
        {
            using var app = await AppHarness.Start(account: "carol", waitFor: "Dhaka News 24");
            await JobsApp.SignInCarol(app);
            AppHarness again;
            try
            {
                var tmdb = ContainerLocator.Container.Resolve<ITmdbService>();
                await tmdb.AddToMyList("Live", "ch-dn24", JobsApp.Params());
                await tmdb.AddToMyList("Movie", "mv-1", JobsApp.Params());
                await tmdb.AddToMyList("Tv", "tv-1", JobsApp.Params());
                await tmdb.GetMyList(JobsApp.Params());

                // the next launch has the My list tab, live channels first, then movies and shows
                again = JobsApp.Relaunch();
                await again.Tap("My list", "River of Lanterns");
                var screen = await again.Until("Dhaka News 24");
                var live = screen.IndexOf("  Live\n");
                // The search starts at live + 1 so it finds the On demand heading after Live; if
                // Live is missing (-1), it starts at 0.
                var onDemand = screen.IndexOf("  On demand\n", live + 1);
                // The screen text is passed as the message, so a failure shows the whole dump.
                Assert.True(live >= 0 && live < screen.IndexOf("Dhaka News 24") && screen.IndexOf("Dhaka News 24") < onDemand, screen);
                Assert.True(onDemand < screen.IndexOf("River of Lanterns"), screen);
                Assert.True(onDemand < screen.IndexOf("Village Doctor"), screen);

                // a live item opens its catch-up detail
                await again.Tap("Dhaka News 24", "Catch-up TV");
                // Back must succeed, returning from the catch-up detail to the list.
                Assert.True(Xamarin.Forms.TextScreen.Back());
            }
            finally
            {
                await JobsApp.ClearMyList();
            }

            await again.Tap("Account", "[Sign out]");
            await again.Tap("Sign out", "Do you want to sign out?");
            await again.Tap("Yes", "[Sign in]");
            await again.Tap("My list", "Error getting my list items");
        }
    }
}
