/*
 * Plays, stops and plays a radio station again through its ■ and ▶ buttons. It then checks that a
 * failing station shows Stream Offline with the play button back, and that tapping it again
 * reports one more error counted by CityFmFailures.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class RadioTests
    {
        [Fact]
        public async Task RadioPlaysPausesAndShowsTheErrorOfAFailingStation()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            await app.Tap("Radio", "Talk & Community");
            await app.Tap("Dhaka FM 90.4", "[■]");
            await app.Tap("■", "[▶]");
            await app.Tap("▶", "[■]");

            var screen = await app.Tap("City FM 96.0", "Stream Offline");
            Assert.Contains("[▶]", screen);

            // a second tap on the failed station tries it again
            var failures = CityFmFailures();
            await app.Tap("City FM 96.0");
            await app.Until(_ => CityFmFailures() > failures, "a second attempt");
        }

        private static int CityFmFailures()
        {
            // Crashes.Errors is locked while counting, and only entries whose ContentId property
            // is "rd-city" are counted.
            lock (Crashes.Errors)
            {
                return Crashes.Errors.Count(e => e.Properties != null && e.Properties.TryGetValue("ContentId", out var id) && id == "rd-city");
            }
        }
    }
}
