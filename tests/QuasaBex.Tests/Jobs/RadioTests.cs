using System.Threading.Tasks;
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
        }
    }
}
