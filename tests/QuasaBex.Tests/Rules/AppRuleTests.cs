/*
 * Checks app-level rules end to end. Each test configures the harness, writes app preferences,
 * relaunches the app and waits until the rendered screen text shows what it expects. The screen is
 * read as one string, so the order of items on screen is checked by comparing the character
 * positions of marker texts. Services come from the running app's container through RulesApp. A
 * relaunch replaces the app, so services are resolved again after it. Preferences carry over
 * between relaunches within a test, which the launch-counting and link tests rely on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Exceptions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Rules
{
    public class AppRuleTests
    {
        [Fact]
        public async Task RadioPageInsertsTheBannerGroupAtTheCatalogsPlacementIndex()
        {
            await AppHarness.Configure();
            // The catalog type is stored as its integer value before the relaunch, so the new
            // start opens the radio catalog.
            Preferences.Set("pref_catalog_type", (int)CatalogType.Radio);
            using var app = RulesApp.Relaunch();
            // Waits for both a station and the banner marker, so the positions below come from a
            // screen that already has the ad inserted.
            var screen = await app.Until(s => s.Contains("Community Voice 99.2") && s.Contains("{BannerAdControl}"), "the radio stations and the banner");
            var fm = screen.IndexOf("• FM");
            var banner = screen.IndexOf("{BannerAdControl}");
            var talk = screen.IndexOf("• Talk & Community");
            // The banner must sit after the FM group heading and before the Talk & Community
            // heading. Passing the screen as the message prints it if the check fails.
            Assert.True(fm >= 0 && fm < banner && banner < talk, screen);
            // Equal first and last indexes mean the word appears at most once, so the banner group
            // is not inserted twice; an absent word gives -1 for both.
            Assert.Equal(screen.IndexOf("advertisement"), screen.LastIndexOf("advertisement"));
        }

        [Fact]
        public async Task MyListNeedsSignInKeepsAddedItemsAndShowsTheEmptyMessage()
        {
            using var app = await AppHarness.Start(account: "bob", waitFor: "Dhaka News 24");
            var tmdb = RulesApp.Resolve<ITmdbService>();
            // Before sign-in, the My list call fails as unauthorized.
            await Assert.ThrowsAsync<UnauthorizedApiException>(() => tmdb.GetMyList(RulesApp.Params()));
            await RulesApp.SignIn();
            // Once signed in, an empty list comes back as an ApiException with ResourceNotFound,
            // not as an empty result.
            var empty = await Assert.ThrowsAsync<ApiException>(() => tmdb.GetMyList(RulesApp.Params()));
            Assert.Equal(AppErrorCode.ResourceNotFound, empty.ErrorCode);

            try
            {
                await tmdb.AddToMyList("Movie", "mv-2", RulesApp.Params());
                Assert.Equal("Monsoon Heist", Assert.Single(await tmdb.GetMyList(RulesApp.Params())).Title);
                // adding marks the cached list stale: the next read has both
                await tmdb.AddToMyList("Live", "ch-padma", RulesApp.Params());
                // The comparison is order-sensitive: the later-added live channel comes first.
                Assert.Equal(new[] { "ch-padma", "mv-2" }, (await tmdb.GetMyList(RulesApp.Params())).Select(x => x.ContentId));

                // a start with a cached, non-empty list opens the My list tab
                using var again = RulesApp.Relaunch();
                await again.Tap("My list", "Monsoon Heist");
                // The relaunch replaced the container, so the service is resolved again and the
                // cleanup runs against the current app.
                tmdb = RulesApp.Resolve<ITmdbService>();
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so later tests that expect an empty
                // list do not see these two items.
                await tmdb.RemoveFromMyList("Movie", "mv-2", RulesApp.Params());
                await tmdb.RemoveFromMyList("Live", "ch-padma", RulesApp.Params());
            }
            await app.Tap("Account");
            // After both removals, the tab shows the empty-list message.
            await app.Tap("My list", "Looks like you haven't added any item yet");
        }

        [Fact]
        public async Task RateUsAsksAfterSevenDaysAndTenLaunchesUntilToldNotTo()
        {
            await AppHarness.Configure();
            // Seven days since first launch plus a count of 9 makes this start the tenth launch,
            // which meets both thresholds, so the prompt appears.
            Preferences.Set("firstlaunch_date", DateTime.Today.AddDays(-7));
            Preferences.Set("launch_count", 9);
            using (var app = RulesApp.Relaunch())
            {
                // Tapping No, thanks dismisses the prompt and the home page returns; this launch
                // has raised the count from 9 to 10.
                await app.Tap("No, thanks", "Dhaka News 24");
                Assert.Equal(10, Preferences.Get("launch_count", 0));
            }

            // "don't ask" stops the counting and the prompt
            using (var app = RulesApp.Relaunch())
            {
                var screen = await app.Until(s => s.Contains("Dhaka News 24") && s.Contains("Cricket: Tigers vs Lions"), "the home page");
                // The count stays at 10 on this launch, which shows that counting stopped after
                // the refusal.
                Assert.Equal(10, Preferences.Get("launch_count", 0));
                Assert.DoesNotContain("Rate our app", screen);
            }

            // ten launches within a week are not enough
            await AppHarness.Configure();
            // Six days back with 20 launches checks that the day threshold alone holds back the
            // prompt.
            Preferences.Set("firstlaunch_date", DateTime.Today.AddDays(-6));
            Preferences.Set("launch_count", 20);
            using (var app = RulesApp.Relaunch())
            {
                var screen = await app.Until(s => s.Contains("Dhaka News 24") && s.Contains("Cricket: Tigers vs Lions"), "the home page");
                Assert.DoesNotContain("Rate our app", screen);
                // The count still rises from 20 to 21, since counting goes on while the prompt has
                // not been refused.
                Assert.Equal(21, Preferences.Get("launch_count", 0));
            }
        }

        [Fact]
        public async Task OnlyTheAppsOwnLinksAreFollowed()
        {
            using var app = await AppHarness.Start(waitFor: "Jamuna Music");
            // Opens a channel page first, so a followed link has a page to replace.
            await app.Tap("Jamuna Music", "Catch-up TV");

            // A link whose scheme and host differ from the app's own is ignored: no trigger is
            // stored and the channel page stays.
            Application.Current.SendOnAppLinkRequestReceived(new Uri("https://streamapp.example.evil/?iam=promo"));
            Assert.False(Preferences.ContainsKey(AppConstants.IamTriggerKey));
            Assert.Contains("Catch-up TV", app.Screen);

            // A link with the app's scheme and host returns to the shell and stores its iam query
            // value under the trigger key.
            Application.Current.SendOnAppLinkRequestReceived(new Uri("streamapp://streamapp.example?iam=promo"));
            await app.Until(s => !s.Contains("Catch-up TV") && s.Contains("Dhaka News 24"), "the shell again");
            Assert.Equal("promo", Preferences.Get(AppConstants.IamTriggerKey, ""));
        }
    }
}
