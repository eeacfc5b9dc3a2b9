/*
 * Checks the IMA SDK bindings through JNI. The factory is one shared instance backed by the Java
 * class named in the test, and it can build an ads loader. A live stream request reads back the
 * auth token, the DASH format and the ad tag parameters that were set on it.
 */
using System.Collections.Generic;
using Android.Runtime;
using Com.Google.Ads.Interactivemedia.V3.Api;
using Xunit;

namespace QuasaBex.Tests.Jobs
{
    public class ImaTests
    {
        [Fact]
        public void StreamRequestIsMadeAndReadBackThroughJni()
        {
            var factory = ImaSdkFactory.Instance;
            Assert.Same(factory, ImaSdkFactory.Instance);
            Assert.Equal("com.google.ads.interactivemedia.v3.api.ImaSdkFactory", JNIEnv.GetClassNameFromInstance(factory.Handle));
            Assert.NotNull(factory.CreateAdsLoader(new Android.App.Activity(), factory.CreateImaSdkSettings(), factory.CreateStreamDisplayContainer()));

            var request = factory.CreateLiveStreamRequest("live-asset-key", "api-key");
            request.AuthToken = "auth-token-123";
            request.Format = StreamRequestStreamFormat.Dash;
            request.AdTagParameters = new Dictionary<string, string> { ["cust_params"] = "section=live" };

            Assert.Equal("auth-token-123", request.AuthToken);
            Assert.True(request.Format.Equals(StreamRequestStreamFormat.Dash));
            // The format reads back as Dash and not as the Hls value, so Equals is checked both
            // ways.
            Assert.False(request.Format.Equals(StreamRequestStreamFormat.Hls));
            Assert.Equal("section=live", request.AdTagParameters["cust_params"]);
        }
    }
}
