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
        public PlayerView(Context context) : base(context)
        {
            VideoSurfaceView = new View(context);
        }

        public int ResizeMode { get; set; }

        public IPlayer Player { get; set; }

        public bool UseController { get; set; } = true;

        public View VideoSurfaceView { get; }

        public void ShowController()
        {
            if (UseController)
                DeviceLog.Show("PlayerView: controller shown");
        }

        public void SetKeepContentOnPlayerReset(bool keepContentOnPlayerReset)
        {
        }

        /// <summary>
        /// The preparer is discarded and never called; SetKeepContentOnPlayerReset above likewise
        /// does nothing.
        /// </summary>
        public void SetPlaybackPreparer(IPlaybackPreparer playbackPreparer)
        {
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Ext.Ima
{
    // The IMA ads loader: the ad break itself is not played on this device.
    public sealed class ImaAdsLoader : Java.Lang.Object, IAdsLoader
    {
        public ImaAdsLoader(Context context, global::Android.Net.Uri adTagUri)
        {
        }

        public void SetPlayer(IPlayer player)
        {
        }

        public void Release()
        {
        }
    }
}
