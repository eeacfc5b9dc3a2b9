/*
 * Opens the video player page from a featured event that passes only a content id. The test checks
 * that the page loads the media itself and reaches the playing state. It then reads the view model
 * fields that the media call filled.
 */
using System.Threading.Tasks;
using Core.Ui.Prism.ViewModels;
using Core.Ui.Prism.Views.Controls;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Rules
{
    public class PlayerTests
    {
        [Fact]
        public async Task VideoPlayerFetchesTheMediaWhenOnlyTheContentIdIsPassed()
        {
            using var app = await AppHarness.Start(waitFor: "Election special");
            // a featured event opens the player with no media object: it loads /v3/play itself
            await app.Tap("Election special", "{MediaPlayerControl}");
            var page = RulesApp.Top();
            var vm = Assert.IsType<VideoPlayerPageViewModel>(page.BindingContext);
            // The cast chain requires the player control to be the first child of the page's Grid
            // content; a layout change there breaks this line before any assertion.
            var player = (MediaPlayerControl)((Grid)((ContentPage)page).Content).Children[0];
            // Waits on the control's state rather than on screen text.
            await app.Until(_ => player.CurrentState == MediaPlayerControl.PlayerState.Playing, "the player playing");
            Assert.Equal("ch-dn24", vm.ContentId);
            Assert.Contains("/media/ch-dn24.m3u8", vm.MediaUrl);
            Assert.Equal("application/vnd.apple.mpegurl", vm.MediaType);
            Assert.Equal("https://www.quasabex.example/watch/ch-dn24", vm.WebPlayUrl);
            Assert.True(string.IsNullOrEmpty(vm.ErrorMsg));
        }
    }
}
