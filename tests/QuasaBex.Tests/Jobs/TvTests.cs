/*
 * Runs the TV layout. It dismisses the disclaimer, which stores the preference that disables it,
 * signs in and out, opens an on-demand show's detail, then plays a live channel. The D-pad must
 * show the player's controller. After the player is suspended, sent play and pause, given a new
 * source and resumed, the video surface must be visible and the D-pad must work again. Reflection
 * reaches the player's renderer and its PlayerView.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Com.Google.Android.Exoplayer2.UI;
using Core.Domain.Constants;
using Core.Ui.Prism.Views.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class TvTests
    {
        [Fact]
        public async Task TvMainPageSwitchesCatalogsSignsInAndOutAndPlays()
        {
            using var app = await AppHarness.Start(tv: true, account: "alice", waitFor: "dn24.png");
            await app.Tap("Dismiss");
            await app.Until(s => !s.Contains("Some channels may not play on older devices"), "the disclaimer dismissed");
            Assert.True(Preferences.ContainsKey(AppConstants.DisableDisclaimerPrefKey));

            await app.Tap("Sign in", "Login with Google");
            await app.Tap("Login with Google", "Alice Rahman");
            await app.Tap("Sign out", "--- Confirm ---");
            await app.Tap("Yes");
            await app.Until(s => s.Contains("[Sign in]") && !s.Contains("Alice Rahman"), "signed out");

            await app.Tap("On demand", "Old is gold");
            var detail = await app.Tap("tv1-poster.jpg", "Homecoming");
            Assert.Contains("Village Doctor", detail);
            Assert.Contains("Flood Season", detail);
            Assert.True(Xamarin.Forms.TextScreen.Back());

            await app.Tap("Live TV", "dn24.png");
            // The wait for the "Old is gold" row to vanish keeps the next tap from landing on the
            // on-demand catalog.
            await app.Until(s => !s.Contains("Old is gold"), "the live catalog");
            await app.Tap("dn24.png", "{MediaPlayerControl}");

            // the D-pad shows the player's controller once the player is ready
            await ShowsController(app);

            // suspended, the player takes play, pause and a new source; resumed, it shows its video and the D-pad works again
            var player = JobsApp.Find<MediaPlayerControl>(JobsApp.Top());
            player.SendCommand.Execute(MediaPlayerControl.PlayerCommand.SuspendPlayer);
            player.SendCommand.Execute(MediaPlayerControl.PlayerCommand.Play);
            player.SendCommand.Execute(MediaPlayerControl.PlayerCommand.Pause);
            // The changed query gives the player a new source while it is suspended.
            player.Source += "&resumed=1";
            player.SendCommand.Execute(MediaPlayerControl.PlayerCommand.ResumePlayer);
            // Reads the private static Renderers field of Forms as a dictionary and indexes it by
            // the player. The renderer's private _playerView field is then read, so renaming
            // either field breaks this test.
            var renderer = ((IDictionary)typeof(Forms).GetField("Renderers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[player];
            var view = (PlayerView)renderer.GetType().GetField("_playerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(renderer);
            Assert.Equal(ViewStates.Visible, view.VideoSurfaceView.Visibility);
            await ShowsController(app);
        }

        private static async Task ShowsController(AppHarness app)
        {
            // The count is taken first so that only log lines written after this point are
            // searched.
            int logged;
            lock (DeviceLog.Entries)
            {
                logged = DeviceLog.Entries.Count;
            }
            await app.Until(_ =>
            {
                // A DpadCenter press is sent on every poll, so the wait keeps pressing until one
                // of them shows the controller.
                app.Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.DpadCenter));
                lock (DeviceLog.Entries)
                {
                    // DeviceLog.Entries is locked while read, and lines from before the count are
                    // skipped.
                    return DeviceLog.Entries.Skip(logged).Contains("PlayerView: controller shown");
                }
            }, "the player's controller");
        }
    }
}
