// Stand-in for ExoPlayer: PlayerView (the native video view with its controller) and AspectRatioFrameLayout.
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Exoplayer2.Source.Ads;

namespace Com.Google.Android.Exoplayer2.UI
{
    public class AspectRatioFrameLayout : FrameLayout
    {
        public const int ResizeModeFit = 0;

        public AspectRatioFrameLayout(Context context) : base(context)
        {
        }
    }

    public class PlayerView : FrameLayout, IAdViewProvider
    {
        private IPlaybackPreparer _preparer;

        public PlayerView(Context context) : base(context)
        {
            VideoSurfaceView = new View(context);
            AddView(VideoSurfaceView);
        }

        public int ResizeMode { get; set; }

        public IPlayer Player { get; set; }

        public bool UseController { get; set; } = true;

        public bool KeepContentOnPlayerReset { get; private set; }

        public bool IsControllerVisible { get; private set; }

        public View VideoSurfaceView { get; }

        public void ShowController()
        {
            if (!UseController)
                return;
            IsControllerVisible = true;
            DeviceLog.Record("PlayerView: controller shown");
        }

        public void SetKeepContentOnPlayerReset(bool keepContentOnPlayerReset) => KeepContentOnPlayerReset = keepContentOnPlayerReset;

        public void SetPlaybackPreparer(IPlaybackPreparer playbackPreparer) => _preparer = playbackPreparer;
    }
}

namespace Com.Google.Android.Exoplayer2.Ext.Ima
{
    // The IMA ads loader: holds the ad tag and the player; the ad break itself is not played on this device.
    public sealed class ImaAdsLoader : Java.Lang.Object, IAdsLoader
    {
        public ImaAdsLoader(Context context, global::Android.Net.Uri adTagUri)
        {
            AdTagUri = adTagUri;
        }

        public global::Android.Net.Uri AdTagUri { get; }

        public IPlayer Player { get; private set; }

        public void SetPlayer(IPlayer player) => Player = player;

        public void Release() => Player = null;
    }
}
