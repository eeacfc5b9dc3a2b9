/*
 * A phone start lands on the Live TV tab of the tabbed shell, with the channel list, its groups
 * and the Account tab on screen.
 */
using System.Threading.Tasks;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class StartTests
    {
        [Fact]
        public async Task PhoneStartsInTheTabbedShellOnTheLiveTvTab()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            var screen = await app.Until("Sports & Entertainment");
            Assert.Contains("Account", screen);
        }
    }
}
