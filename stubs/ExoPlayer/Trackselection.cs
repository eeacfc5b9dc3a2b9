// Stand-in for ExoPlayer: track selection types the renderer builds (no tracks are chosen on this device).
namespace Com.Google.Android.Exoplayer2.Trackselection
{
    public interface ITrackSelectionFactory
    {
    }

    public static class AdaptiveTrackSelection
    {
        public sealed class Factory : Java.Lang.Object, ITrackSelectionFactory
        {
        }
    }

    public abstract class TrackSelector : Java.Lang.Object
    {
    }

    public class DefaultTrackSelector : TrackSelector
    {
        public DefaultTrackSelector(global::Android.Content.Context context, ITrackSelectionFactory trackSelectionFactory)
        {
        }
    }

    public sealed class TrackSelectionArray : Java.Lang.Object
    {
    }
}
