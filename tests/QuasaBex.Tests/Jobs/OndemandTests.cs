/*
 * Checks the On demand tab's rows by slicing the screen dump between row headers with Section. The
 * wait holds until the Latest movies row shows a title from its second page. Each row is then
 * checked for its own titles, and Old is gold for their order.
 */
using System.Threading.Tasks;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class OndemandTests
    {
        [Fact]
        public async Task OndemandShowsItsRowsLoadsMorePagesAndOpensTheDetail()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            await app.Tap("On demand", "Old is gold");

            // four a page: the movies of the second page come when the row reaches its end
            var screen = await app.Until(s => Section(s, "Latest movies", "Latest TV shows").Contains("Old Town Letters"),
                "the second page of Latest movies");
            Assert.Contains("The Last Ferry", screen.Substring(0, screen.IndexOf("• New arrivals")));
            Assert.Contains("Rickshaw Racers", Section(screen, "New arrivals", "Latest movies"));
            Assert.Contains("Cyber Cell", Section(screen, "Latest TV shows", "Old is gold"));
            var oldIsGold = Section(screen, "Old is gold", "ic_cast.png");
            Assert.InRange(oldIsGold.IndexOf("Kitchen Stories"), 0, oldIsGold.IndexOf("Village Doctor"));

            await app.Tap("River of Lanterns", "Director: Kamal Chowdhury");
        }

        private static string Section(string screen, string title, string next)
        {
            var start = screen.IndexOf("• " + title);
            var end = screen.IndexOf(next, start + 1);
            // Example: with title "Latest movies", the slice starts title.Length + 2 characters
            // past the bullet (skipping "• " and the title) and ends just before next. The result
            // is empty when either marker is missing.
            return start < 0 || end < 0 ? "" : screen.Substring(start + title.Length + 2, end - start - title.Length - 2);
        }
    }
}
