/*
 * Runs the app and feeds it app links, push notifications and in-app message clicks. For each, it
 * checks the "iam" value kept in Preferences, the "iam" trigger set on OneSignal.Device, and the
 * addresses handed to Browser. The link test opens a screen away from home and expects the link to
 * bring the app back to live TV. The push test checks the click address first signed out, then
 * signed in through the account site, and finally signs out.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Com.OneSignal;
using Core.Domain;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class AppLinkTests
    {
        /// <summary>
        /// The "iam" trigger is read under the same lock as its writers and is null when unset.
        /// </summary>
        private static object Trigger()
        {
            lock (OneSignal.Device.Triggers)
            {
                return OneSignal.Device.Triggers.GetValueOrDefault("iam");
            }
        }

        [Fact]
        public async Task AppLinkKeepsItsMessageAndOpensLiveTvWhichTriggersIt()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            // The test leaves home first, so finding *Home* later shows that the link navigated
            // back.
            await app.Tap("Account", "Message us");

            // The stored preference is checked straight after the call, while the trigger and the
            // screen change are polled for.
            Application.Current.SendOnAppLinkRequestReceived(new Uri("StreamApp://streamapp.example?iam=eid-offer"));
            Assert.Equal("eid-offer", Preferences.Get("iam", null));
            await app.Until(_ => Equals(Trigger(), "eid-offer"), "the iam trigger");
            var screen = await app.Until("Dhaka News 24");
            Assert.Contains("*Home*", screen);
        }

        [Fact]
        public async Task PushSetsTheTriggerAndInAppClicksOpenTheirAddress()
        {
            using var app = await AppHarness.Start(account: "alice", waitFor: "Dhaka News 24");
            // A push whose additionalData carries "iam" sets both the preference and the trigger
            // before the call returns, and clears the app's notifications.
            OneSignal.Device.DeliverNotification("{\"title\":\"Eid\",\"body\":\"Offer\",\"additionalData\":{\"iam\":\"eid-push\"}}");
            Assert.Equal("eid-push", Preferences.Get("iam", null));
            Assert.Equal("eid-push", Trigger());
            Assert.Contains("ClearAndroidOneSignalNotifications", OneSignal.Device.Log);

            // signed out: the address itself, and the kept message is done with
            OneSignal.Device.DeliverInAppMessageClick("{\"clickName\":\"offer\",\"clickUrl\":\"https://www.streaming.example/offer\"}");
            // When signed out, the click address is opened unchanged and the kept "iam" value is
            // removed.
            await app.Until(_ => Browser.Opened.Contains("https://www.streaming.example/offer"), "the offer opened");
            Assert.False(Preferences.ContainsKey("iam"));

            // signed in: through the account site with the access token
            await app.Tap("Account", "[Sign in]");
            await app.Tap("Sign in", "Login with Google");
            await app.Tap("Login with Google", "Alice Rahman");
            // The token is read after sign-in because the expected address includes it.
            var token = ContainerLocator.Container.Resolve<IAppService>().GetAccessToken();
            OneSignal.Device.DeliverInAppMessageClick("{\"clickName\":\"offer\",\"clickUrl\":\"https://www.streaming.example/offer\"}");
            // The return address is URL-encoded, and both addresses are compared as Uri strings so
            // they match in the same form.
            var expected = $"https://account.streamapp.example/account/loginfromapp?accessToken={token}&returnUrl={WebUtility.UrlEncode("https://www.streaming.example/offer")}";
            await app.Until(_ => Browser.Opened.Contains(new Uri(expected).ToString()), "the offer opened signed in");

            // Signing out ends the test at the [Sign in] prompt.
            await app.Tap("Sign out", "--- Confirm ---");
            await app.Tap("Yes", "[Sign in]");
        }
    }
}
