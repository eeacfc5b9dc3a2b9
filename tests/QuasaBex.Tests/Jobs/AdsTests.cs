/*
 * Runs the phone app through AppHarness and follows its ads from two sources. Elements that
 * TextScreen reports through ElementShown are collected, so AdControls can be checked by placement
 * id. DeviceLog entries record when an interstitial is loaded and shown. The first test moves from
 * the live home to a detail page and then to the player. The second test drives the
 * IInterstitialAdLoader from the Prism container directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Core.Ui.Prism.Services;
using Core.Ui.Prism.Views.Controls;
using Prism.Ioc;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class AdsTests
    {
        [Fact]
        public async Task AdControlsLoadThroughAdMobAndAMonetizedVideoLoadsTheInterstitial()
        {
            var shown = new List<AdControl>();
            // The list is locked both here and in Loaded, so a handler adding to it never overlaps
            // with a poll reading it.
            Action<Element> onShown = e =>
            {
                if (e is AdControl ad)
                {
                    lock (shown)
                    {
                        shown.Add(ad);
                    }
                }
            };
            // The handler is hooked before the app starts so controls on the first screen are
            // caught. The finally block unhooks it so later tests do not keep adding to this list.
            TextScreen.ElementShown += onShown;
            try
            {
                using var app = await AppHarness.Start(waitFor: "Padma Movies");
                await app.Until(_ => Loaded(shown, "native-live-home"), "the live home native ad loaded");

                await app.Tap("Padma Movies", "Catch-up TV");
                await app.Until(_ => Loaded(shown, "banner-live-detail"), "the live detail banner loaded");

                // a monetized video has the interstitial loader load the player's placement
                int logged;
                lock (DeviceLog.Entries)
                {
                    // The log count is taken before the tap so that Skip(logged) searches only
                    // entries written after it. An earlier load of the same placement therefore
                    // cannot satisfy the wait.
                    logged = DeviceLog.Entries.Count;
                }
                // The tap only returns once the screen shows the media player control.
                await app.Tap("ic_play.png", "{MediaPlayerControl}");
                await app.Until(_ =>
                {
                    lock (DeviceLog.Entries)
                    {
                        return DeviceLog.Entries.Skip(logged).Contains("Ad loaded: interstitial-video-player");
                    }
                }, "the interstitial loaded");
            }
            finally
            {
                TextScreen.ElementShown -= onShown;
            }
        }

        [Fact]
        public async Task InterstitialShowsOnceThenLoadsAnother()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            var loader = ContainerLocator.Container.Resolve<IInterstitialAdLoader>();
            // Running two rounds shows that, after a new LoadAd, the same loader can display an
            // interstitial again.
            for (var round = 1; round <= 2; round++)
            {
                // shown once it has loaded; closed at once on this device
                loader.LoadAd("interstitial-test");
                await app.Until(_ =>
                {
                    // Display is tried on every poll because it only succeeds once the ad has
                    // loaded. Polling stops when the log count reaches the round number.
                    loader.DisplayAd(null);
                    return Shown() == round;
                }, "the interstitial shown");
                var results = new List<bool>();
                // A second display straight after reports a single false and leaves the count
                // unchanged. The shown ad is used up until LoadAd is called again.
                loader.DisplayAd(results.Add);
                Assert.Equal(new[] { false }, results);
                Assert.Equal(round, Shown());
            }
        }

        private static int Shown()
        {
            lock (DeviceLog.Entries)
            {
                return DeviceLog.Entries.Count(e => e == "Interstitial ad: interstitial-test");
            }
        }

        private static bool Loaded(List<AdControl> shown, string placementId)
        {
            lock (shown)
            {
                // A control that has only been shown does not count; it must also have HasAdLoaded
                // set.
                return shown.Any(a => a.PlacementId == placementId && a.HasAdLoaded);
            }
        }
    }
}
