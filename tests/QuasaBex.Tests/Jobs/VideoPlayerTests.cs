using System.Threading.Tasks;
using Core.Ui.Prism.Views.Controls;
using Prism.Ioc;
using Prism.Navigation;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class VideoPlayerTests
    {
        [Fact]
        public async Task PlayerPlaysTheMediaItIsGivenWithItsHeaders()
        {
            using var app = await AppHarness.Start(waitFor: "Padma Movies");
            await app.Tap("Padma Movies", "Catch-up TV");
            var screen = await app.Tap("ic_play.png", "{MediaPlayerControl}");
            Assert.DoesNotContain("ic_pip.png", screen);

            // the stream answers only with the channel's Referer, which the detail passed on with the media
            var player = JobsApp.Find<MediaPlayerControl>(JobsApp.Top());
            await app.Until(_ => player.CurrentState == MediaPlayerControl.PlayerState.Playing, "the player playing");
            Assert.StartsWith(AppHarness.ApiUrl + "/media/ch-padma.m3u8?", player.Source);
            Assert.Equal("https://www.quasabex.example/", player.Referrer);
            Assert.Equal(AppHarness.ApiUrl + "/ads/vast.xml", player.VastTag);
        }

        [Fact]
        public async Task PlayerShowsTheStreamErrorRetriesAndPlaysOnWeb()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            await ContainerLocator.Container.Resolve<INavigationService>().NavigateAsync("VideoPlayerPage",
                new NavigationParameters { { "contentId", "ch-jamuna" }, { "title", "Jamuna Music" }, { "retryOnError", true } }, true);
            var screen = await app.Until("Stream Offline");
            Assert.Contains("[Retry]", screen);

            await app.Tap("Retry", "Stream Offline");
            await app.Tap("Play on web", "Browser: https://www.quasabex.example/watch/ch-jamuna");
        }
    }
}
