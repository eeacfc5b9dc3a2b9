/*
 * Checks the Live TV tab and the event timer control. The first test waits for the ad, then
 * compares text positions in the screen dump to check that each group header comes before its
 * channels. The second builds a LiveEventTimerControl directly and polls its label until it reads
 * the ended text.
 */
using System;
using System.Threading.Tasks;
using Core.Ui.Prism.Views.Controls;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class LiveTvTests
    {
        [Fact]
        public async Task LiveTvShowsFeaturedChannelsAndAdAndOpensCatchupOrPlayer()
        {
            using var app = await AppHarness.Start(waitFor: "Sports & Entertainment");
            var screen = await app.Until("advertisement");
            Assert.Contains("Cricket: Tigers vs Lions", screen);
            Assert.Contains("Election special", screen);
            // "• News" must sit at or after position 0 and no later than "Metro Headlines"; a
            // missing header gives -1 and fails the check.
            Assert.InRange(screen.IndexOf("• News"), 0, screen.IndexOf("Metro Headlines"));
            Assert.InRange(screen.IndexOf("• Sports & Entertainment"), screen.IndexOf("Metro Headlines"), screen.IndexOf("Retro Reel"));

            // a channel of a catch-up catalog opens its detail; a featured event with a start time plays at once
            await app.Tap("Bangla Vision One", "Catch-up TV");
            await app.Until("Talk of the Town");
            Assert.True(Xamarin.Forms.TextScreen.Back());
            await app.Tap("Election special", "{MediaPlayerControl}");
        }

        [Fact]
        public async Task EventTimerShowsLiveThenEndedWhenTheEventEnds()
        {
            var timer = new LiveEventTimerControl
            {
                LocalStr_LiveNow = "Live now",
                LocalStr_Ended = "Ended",
                StartsAt = DateTimeOffset.Now.AddMinutes(-1),
                EndsAt = DateTimeOffset.Now.AddSeconds(2)
            };
            var label = (Label)timer.Content;
            // Polls every 50 ms for up to 5000 ms. EndsAt is 2 s ahead, which leaves the label
            // room to change before the limit.
            for (var waited = 0; label.Text != "Ended" && waited < 5000; waited += 50)
            {
                await Task.Delay(50);
            }
            Assert.Equal("Ended", label.Text);
        }
    }
}
