/*
 * Drives casting a live channel through the app's own screens. With no receivers configured, the
 * cast button reports that none were found. Receiver names are then put in an environment variable
 * before the message is dismissed, so the next tap on the cast button lists them. The test picks
 * one, plays a channel on it, checks the media that device received, and stops casting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GoogleCast;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class ChromecastTests
    {
        [Fact]
        public async Task CastsALiveChannelToAPickedDeviceAndStops()
        {
            try
            {
                using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
                await app.Tap("ic_cast.png", "No Chromecast device found on your network");

                // a device turns up: found on the discovery that follows the message
                Environment.SetEnvironmentVariable("QUASABEX_CAST_RECEIVERS", "Living Room,Bedroom");
                await app.Tap("OK");
                var sheet = await app.Tap("ic_cast.png", "--- Play on ---");
                Assert.Contains("Bedroom", sheet);
                await app.Tap("Living Room", "Ready to cast on Living Room");
                await app.Until("ic_cast_connected.png");

                await app.Tap("Dhaka News 24", "Playing Dhaka News 24 on Living Room");
                // Single throws unless exactly one device has this name, so a duplicated receiver
                // name fails the test here.
                var device = CastDevice.All.Single(d => d.FriendlyName == "Living Room");
                // The content id sent to the device must carry the channel's "dn24" id.
                Assert.Contains("dn24", device.Media.ContentId);

                await app.Tap("ic_cast_connected.png", "Stop casting");
                await app.Tap("Yes");
                var screen = await app.Until(s => s.Contains("ic_cast.png") && !s.Contains("Playing Dhaka"), "casting stopped");
                Assert.DoesNotContain("Living Room", screen);
            }
            finally
            {
                // Cleared in finally so that later tests in the same process start without
                // receivers, even when an assertion above fails.
                Environment.SetEnvironmentVariable("QUASABEX_CAST_RECEIVERS", null);
            }
        }
    }
}
