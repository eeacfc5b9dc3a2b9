/*
 * In the movie test carol signs in and opens a movie's detail, which is checked for its year,
 * runtime and cast. The test switches to More like this through the view model's command, toggles
 * My list, likes the movie, plays it and opens a related movie; her list is emptied in finally.
 * The show test checks the seasons and episodes, switches tabs, plays an episode and returns home
 * from the detail's menu before opening Radio.
 */
using System.Threading.Tasks;
using Core.Ui.Prism.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class VodDetailTests
    {
        [Fact]
        public async Task MovieDetailShowsItsInfoKeepsMyListAndRatingAndPlays()
        {
            using var app = await AppHarness.Start(account: "carol", waitFor: "Dhaka News 24");
            await JobsApp.SignInCarol(app);
            try
            {
                await app.Tap("On demand", "River of Lanterns");
                var screen = await app.Tap("River of Lanterns", "Director: Kamal Chowdhury");
                Assert.Contains("2019   2h 1m", screen);
                Assert.Contains("Starring: Nadia Hossain, Tanvir Alam, Shila Roy", screen);
                await app.Until("Old Town Letters");

                // more like this (selected already on the phone; a command of the view model) lists related movies
                var vm = (VodDetailPageViewModel)JobsApp.Top().BindingContext;
                // The reference is kept so the wait can tell when the command has put a new
                // collection in place; the wait looks for a new instance, not changed contents.
                var similar = vm.CollectionItems;
                vm.MoreLikeThisCommand.Execute(null);
                screen = await app.Until(_ => vm.CollectionItems != similar, "more like this");
                Assert.Contains("Old Town Letters", screen);
                // The related list must not show titles from the other list.
                Assert.DoesNotContain("Kitchen Stories", screen);

                await app.Tap("My list", "Toast: Added to my list");
                await app.Until("ic_tick.png");
                await app.Tap("Like", "Toast: Thanks, we got that");
                await app.Tap("My list", "Toast: Removed from my list");
                await app.Until("ic_plus.png");

                // play, with the media the detail preloaded
                await app.Tap("ic_play.png", "{MediaPlayerControl}");
                // Back must succeed, returning to the detail so a related item can be tapped.
                Assert.True(TextScreen.Back());

                // a related item opens its own detail
                screen = await app.Tap("Old Town Letters", "Letters found in a wall reunite two families.");
                Assert.Contains("2008   1h 57m", screen);
            }
            finally
            {
                await JobsApp.ClearMyList();
            }
        }

        [Fact]
        public async Task ShowDetailListsEpisodesAndMoreLikeThisPlaysAnEpisodeAndGoesHomeFromItsMenu()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            await app.Tap("On demand", "Village Doctor");
            var screen = await app.Tap("Village Doctor", "Homecoming");
            Assert.Contains("2020   2 seasons", screen);
            Assert.Contains("Creators: Mita Sen", screen);
            Assert.Contains("Flood Season", screen);

            await app.Tap("More like this", "Kitchen Stories");
            screen = await app.Tap("Episodes", "The Fever");
            // After switching back to Episodes, the more-like-this titles must be gone.
            Assert.DoesNotContain("Kitchen Stories", screen);

            await app.Tap("tv1-s1e2.jpg", "{MediaPlayerControl}");
            // The result of Back is not checked here; the next tap on the menu must still find the
            // detail.
            TextScreen.Back();

            await app.Tap("Home:", "[Live TV]");
            await app.Tap("Radio", "Talk & Community");
        }
    }
}
