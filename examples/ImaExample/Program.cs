// Example: the IMA binding's public API (ImaSdkFactory and a stream request) over the JNI stand-in; prints what comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Widget;
using Com.Google.Ads.Interactivemedia.V3.Api;

namespace ImaExample
{
    public static class Program
    {
        /// <summary>
        /// Walks the factory's create methods and the stream request's properties in order,
        /// printing each result's managed type and Java class.
        /// </summary>
        public static void Main()
        {
            var factory = ImaSdkFactory.Instance;
            Show("ImaSdkFactory.Instance", factory);
            // Instance is read twice to show that both reads return the same managed object.
            Console.WriteLine($"Instance again is the same peer: {ReferenceEquals(factory, ImaSdkFactory.Instance)}");

            var settings = factory.CreateImaSdkSettings();
            Show("CreateImaSdkSettings()", settings);
            Show("CreateAdsRenderingSettings()", factory.CreateAdsRenderingSettings());
            Show("CreateAdsRequest()", factory.CreateAdsRequest());
            Show("CreateCompanionAdSlot()", factory.CreateCompanionAdSlot());

            // The activity and FrameLayout serve as the context and the ad container for the
            // stream display container and the ads loader.
            var activity = new Activity();
            var adContainer = new FrameLayout(activity);
            var displayContainer = factory.CreateStreamDisplayContainer();
            Show("CreateStreamDisplayContainer()", displayContainer);
            // Setting AdContainer and reading it back checks that it returns the same managed
            // object.
            displayContainer.AdContainer = adContainer;
            Console.WriteLine($"  AdContainer read back is the FrameLayout set: {ReferenceEquals(displayContainer.AdContainer, adContainer)}");
            Show("CreateAdsLoader(activity, settings, displayContainer)", factory.CreateAdsLoader(activity, settings, displayContainer));

            // Each property below is set through the binding with a fixed sample value and then
            // read back for printing.
            var request = factory.CreateLiveStreamRequest("live-asset-key", "api-key");
            Show("CreateLiveStreamRequest(\"live-asset-key\", \"api-key\")", request);
            request.AuthToken = "auth-token-123";
            request.ContentUrl = "https://media.example/live/master.m3u8";
            request.ManifestSuffix = "dai-ssb=1";
            request.StreamActivityMonitorId = "sam-42";
            request.Format = StreamRequestStreamFormat.Hls;
            // Boxed Java types are needed because these properties hold Java objects.
            request.UseQAStreamBaseUrl = new Java.Lang.Boolean(true);
            request.UserRequestContext = new Java.Lang.Integer(7);
            request.AdTagParameters = new Dictionary<string, string> { ["cust_params"] = "section=live", ["ppid"] = "user-1" };

            Console.WriteLine("Stream request, read back through JNI:");
            Console.WriteLine($"  AuthToken = {request.AuthToken}");
            Console.WriteLine($"  ContentUrl = {request.ContentUrl}");
            Console.WriteLine($"  ManifestSuffix = {request.ManifestSuffix}");
            Console.WriteLine($"  StreamActivityMonitorId = {request.StreamActivityMonitorId}");
            // Format is tested with Equals against both the HLS and DASH constants, and the
            // printed pair shows which one is held.
            Console.WriteLine($"  Format is HLS = {request.Format.Equals(StreamRequestStreamFormat.Hls)}, is DASH = {request.Format.Equals(StreamRequestStreamFormat.Dash)}");
            Console.WriteLine($"  UseQAStreamBaseUrl = {request.UseQAStreamBaseUrl}");
            Console.WriteLine($"  UserRequestContext = {request.UserRequestContext}");
            // Parameters print as key=value pairs joined by commas, in the order the map returns
            // them, for example "ppid=user-1".
            Console.WriteLine($"  AdTagParameters = {string.Join(", ", request.AdTagParameters.Select(p => p.Key + "=" + p.Value))}");
            // No SDK code runs in the JVM stand-in, so what only the SDK's factory would keep comes back empty.
            Console.WriteLine($"  AssetKey = \"{request.AssetKey}\", ApiKey = \"{request.ApiKey}\", ForcedExperimentId = {request.ForcedExperimentId}");

            // The VOD request takes a content source, a video id and an API key; only its format
            // is changed and checked.
            var vodRequest = factory.CreateVodStreamRequest("content-source-1", "video-9", "api-key");
            Show("CreateVodStreamRequest(\"content-source-1\", \"video-9\", \"api-key\")", vodRequest);
            vodRequest.Format = StreamRequestStreamFormat.Dash;
            Console.WriteLine($"  Format is DASH = {vodRequest.Format.Equals(StreamRequestStreamFormat.Dash)}");
        }

        /// <summary>
        /// Prints the call text, the managed wrapper type and the Java class name looked up from
        /// the object's JNI handle.
        /// </summary>
        private static void Show(string call, IJavaObject result)
        {
            Console.WriteLine($"{call} -> {result.GetType().Name} for Java {JNIEnv.GetClassNameFromInstance(result.Handle)}");
        }
    }
}
