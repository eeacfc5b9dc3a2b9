/*
 * The first test plays a catch-up channel and checks the source, referrer, custom header and VAST
 * tag the player got. The second opens the player directly, with retryOnError, for a channel whose
 * stream fails. It checks the error page and the reported PlaybackException (HTTP_404, no
 * auto-recover). Retry fails again, and Play on web opens the channel's watch page.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Views.Controls;
using Microsoft.AppCenter.Crashes;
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

            // the stream answers only with the channel's Referer and Origin (a value with a colon), which the detail passed on with the media
            var player = JobsApp.Find<MediaPlayerControl>(JobsApp.Top());
            // The player must reach Playing before its properties are checked.
            await app.Until(_ => player.CurrentState == MediaPlayerControl.PlayerState.Playing, "the player playing");
            // Only the prefix is fixed; the query after "?" is not checked.
            Assert.StartsWith(AppHarness.ApiUrl + "/media/ch-padma.m3u8?", player.Source);
            Assert.Equal("https://www.quasabex.example/", player.Referrer);
            Assert.Equal("Origin:https://www.quasabex.example", player.CustomHeader1);
            Assert.Equal(AppHarness.ApiUrl + "/ads/vast.xml", player.VastTag);
        }

        [Fact]
        public async Task PlayerShowsTheStreamErrorRetriesAndPlaysOnWeb()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            // The count is taken before navigating, so only errors reported afterwards are
            // searched below.
            var reported = Crashes.Errors.Count;
            await ContainerLocator.Container.Resolve<INavigationService>().NavigateAsync("VideoPlayerPage",
                new NavigationParameters { { "contentId", "ch-jamuna" }, { "title", "Jamuna Music" }, { "retryOnError", true } }, true);
            var screen = await app.Until("Stream Offline");
            Assert.Contains("[Retry]", screen);

            // the renderer maps the source error's response code, and does not recover by itself
            PlaybackException error = null;
            // Assigning inside the predicate keeps the last PlaybackException found, which the
            // asserts below then read.
            await app.Until(_ => (error = Crashes.Errors.Skip(reported).Select(x => x.Error).OfType<PlaybackException>().LastOrDefault()) != null,
                "the playback error reported");
            Assert.Equal("HTTP_404", error.ErrorCode);
            Assert.False(error.AutoRecover);

            // The retry fails the same way and lands on Stream Offline again.
            await app.Tap("Retry", "Stream Offline");
            await app.Tap("Play on web", "Browser: https://www.quasabex.example/watch/ch-jamuna");
        }
    }
}
