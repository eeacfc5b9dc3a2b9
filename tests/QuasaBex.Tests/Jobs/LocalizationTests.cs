using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Models;
using Core.Ui.Prism.MarkupExtensions;
using Droid.TV;
using Microsoft.AppCenter;
using Plugin.GoogleAnalytics;
using Prism.Ioc;
using Xamarin.Essentials;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class LocalizationTests
    {
        [Fact]
        public async Task BanglaIsChosenOnTheAccountPageAndKeptForTheNextLaunch()
        {
            try
            {
                using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
                await app.Tap("Account", "Language: English");
                await app.Tap("Language: English", "বাংলা");
                await app.Tap("বাংলা", "ভাষা: বাংলা");
                Assert.Equal("bn-BD", Preferences.Get(AppConstants.LanguagePrefKey, null));

                // the next launch builds its pages in Bangla: StringResource and LocalizeStringConverter alike
                new MainActivity().PerformCreate(null);
                await app.Until("লাইভ টিভি");
                var screen = await app.Tap("অ্যাকাউন্ট", "সাইন ইন");
                Assert.Contains("ভাষা: বাংলা", screen);
            }
            finally
            {
                // The language is static, so it is reset; otherwise later tests would render in
                // Bangla.
                StringResourceExtension.Language = "en-US";
            }
        }

        [Fact]
        public async Task EnglishChosenOnABanglaDeviceStaysEnglish()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            // Kept so the process-wide UI culture can be restored in finally.
            var device = CultureInfo.CurrentUICulture;
            try
            {
                // This run's data starts empty, yet strings stay English under a bn-BD UI culture,
                // both through the service and the markup extension.
                CultureInfo.CurrentUICulture = new CultureInfo("bn-BD");
                Assert.Equal("Sign in", ContainerLocator.Container.Resolve<ILocalizedResource>().GetString("SignIn"));
                Assert.Equal("Sign in", new StringResourceExtension { Key = "SignIn" }.ProvideValue(null));
            }
            finally
            {
                CultureInfo.CurrentUICulture = device;
            }
        }

        [Fact]
        public async Task PreloadedMediaIsCachedInLiteDbAndAnalyticsGetTheScreens()
        {
            // The count is taken before launch so only this test's hits are checked.
            int sent;
            lock (Tracker.Hits)
            {
                sent = Tracker.Hits.Count;
            }
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            lock (AppCenter.Log)
            {
                Assert.Contains("Start android=APPCENTER_APP_SECRET; [Analytics, Crashes]", AppCenter.Log);
            }
            await app.Tap("Dhaka News 24", "Catch-up TV");
            // The cache key is "v3_" followed by the content id.
            await app.Until(_ => ContainerLocator.Container.Resolve<ICacheManager<MediaObject>>().Get("v3_ch-dn24") != null, "the media cached");

            // kept on disk: a later launch plays it without fetching
            new MainActivity().PerformCreate(null);
            await app.Until("Dhaka News 24");
            var (media, _) = ContainerLocator.Container.Resolve<ICatalogService>().GetPreloadedMedia("ch-dn24");
            Assert.Contains("/media/ch-dn24.m3u8", media.MediaUrl);

            Assert.Equal("UA-XXXXXXXX-X", Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.TrackingId);
            lock (Tracker.Hits)
            {
                var hits = Tracker.Hits.Skip(sent).ToList();
                Assert.Contains(hits, h => h.StartsWith("screenview app_launched"));
                Assert.Contains(hits, h => h.StartsWith("screenview Catalog-Live-Detail-Dhaka News 24"));
            }
        }
    }
}
