using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Droid.TV;
using Microsoft.AspNetCore.Builder;
using QuasaBex.Server;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuasaBex.Tests
{
    // Starts the app as the host does (MainActivity or TvMainActivity over the stand-ins), pointed at the
    // backend stand-in on a loopback port, with its own app data folder; reads and taps the text screen.
    public sealed class AppHarness : IDisposable
    {
        /// <summary>
        /// One backend serves every test in the process. That is why the assembly turns off
        /// parallel tests: this static, the environment variables and the text screen are all
        /// process-wide.
        /// </summary>
        private static WebApplication _server;

        public static string ApiUrl { get; private set; }

        public Activity Activity { get; private set; }

        public static async Task<string> StartServer()
        {
            if (_server == null)
            {
                // Port 0 lets the OS pick a free port. The real address is read back from the
                // started server, and later calls reuse it.
                _server = await Backend.Start("http://127.0.0.1:0");
                ApiUrl = _server.Urls.First();
            }
            return ApiUrl;
        }

        // Fresh settings for one run of the app: its data folder, idiom, network, signed-in account.
        public static async Task Configure(bool tv = false, string account = null, bool offline = false)
        {
            Environment.SetEnvironmentVariable("QUASABEX_API", await StartServer());
            // A new folder per run starts the app with empty preferences and cache, so nothing
            // carries over from earlier tests.
            var appData = Path.Combine(Path.GetTempPath(), "quasabex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(appData);
            Environment.SetEnvironmentVariable("QUASABEX_APPDATA", appData);
            Environment.SetEnvironmentVariable("QUASABEX_IDIOM", tv ? "TV" : "Phone");
            // A null value removes the variable, which leaves the app signed out.
            Environment.SetEnvironmentVariable("QUASABEX_ACCOUNT", account);
            Environment.SetEnvironmentVariable("QUASABEX_NETWORK", offline ? "None" : null);
            // Dialogs left open by the previous test would otherwise cover the new launch.
            CloseOverlays();
        }

        public static async Task<AppHarness> Start(bool tv = false, string account = null, bool offline = false, string waitFor = null)
        {
            await Configure(tv, account, offline);
            var harness = new AppHarness();
            harness.Activity = tv ? new TvMainActivity() : new MainActivity();
            // A null bundle makes this a fresh launch with no saved state.
            harness.Activity.PerformCreate(null);
            if (waitFor != null)
            {
                await harness.Until(waitFor);
            }
            return harness;
        }

        /// <summary>
        /// Each read renders again, so it also takes any one-time notices.
        /// </summary>
        public string Screen => TextScreen.Render();

        // Polls the text screen until it shows `text`; fails with the last screen.
        public async Task<string> Until(string text, int timeoutMs = 15000)
        {
            return await Until(s => s.Contains(text), $"\"{text}\"", timeoutMs);
        }

        /// <summary>
        /// Polls every 50 ms, and only the delays count toward the timeout; 15000 gives at most 300
        /// renders. A timeout of zero or less throws at once with an empty screen.
        /// </summary>
        public async Task<string> Until(Func<string, bool> condition, string what, int timeoutMs = 15000)
        {
            var screen = "";
            for (var waited = 0; waited < timeoutMs; waited += 50)
            {
                screen = TextScreen.Render();
                if (condition(screen))
                {
                    return screen;
                }
                await Task.Delay(50);
            }
            throw new Xunit.Sdk.XunitException($"The screen never showed {what}:\n{screen}");
        }

        public async Task<string> Tap(string text, string thenShows = null)
        {
            // Waiting first keeps the tap from racing the page that is still loading.
            await Until(text);
            if (!TextScreen.Tap(text))
            {
                // rendered only on failure: a render takes the one-time notices ("» ") the tap brought up
                Assert.Fail($"Nothing handled a tap on \"{text}\":\n{Screen}");
            }
            return thenShows == null ? Screen : await Until(thenShows);
        }

        private static void CloseOverlays()
        {
            // "--- " opens an overlay title. Stopping after 10 backs keeps an overlay that won't
            // close from looping forever.
            for (var i = 0; i < 10 && TextScreen.Render().Contains("--- "); i++)
            {
                TextScreen.Back();
            }
        }

        // Lets this run's async work settle first: the app reads its data folder from the setting the next test changes.
        public void Dispose()
        {
            // Stops once two renders 300 ms apart match, or after 10 tries (about 3 s).
            var screen = TextScreen.Render();
            for (var i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(300);
                var next = TextScreen.Render();
                if (next == screen)
                {
                    break;
                }
                screen = next;
            }
            CloseOverlays();
        }
    }
}
