// Stand-in for ExoPlayer: the player contract (IPlayer, Player states, listener, preparer) and its value types.
namespace Com.Google.Android.Exoplayer2
{
    /// <summary>
    /// IPlayer declares no members here, unlike ExoPlayer's Player interface, so nothing can be
    /// called through it.
    /// </summary>
    public interface IPlayer
    {
    }

    public static class Player
    {
        public const int StateIdle = 1;
        public const int StateBuffering = 2;
        public const int StateReady = 3;
        public const int StateEnded = 4;
    }

    public static class C
    {
        public const long TimeUnset = long.MinValue + 1;
        public const int DataTypeManifest = 4;
    }

    public interface IPlayerEventListener
    {
        void OnIsPlayingChanged(bool isPlaying) { }

        void OnLoadingChanged(bool isLoading) { }

        void OnPlaybackParametersChanged(PlaybackParameters playbackParameters) { }

        void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason) { }

        void OnPlayerError(ExoPlaybackException error) { }

        void OnPlayerStateChanged(bool playWhenReady, int playbackState) { }

        void OnPositionDiscontinuity(int reason) { }

        void OnRepeatModeChanged(int repeatMode) { }

        void OnSeekProcessed() { }

        void OnShuffleModeEnabledChanged(bool shuffleModeEnabled) { }

        void OnTimelineChanged(Timeline timeline, int reason) { }

        void OnTracksChanged(Source.TrackGroupArray trackGroups, Trackselection.TrackSelectionArray trackSelections) { }
    }

    public interface IPlaybackPreparer
    {
        void PreparePlayback();
    }

    public sealed class PlaybackParameters : Java.Lang.Object
    {
    }

    public class Timeline : Java.Lang.Object
    {
    }
}

namespace Com.Google.Android.Exoplayer2.Audio
{
    // Imported with `using static` by the renderer: deliberately without members.
    public sealed class AudioAttributes : Java.Lang.Object
    {
    }
}

namespace Com.Google.Android.Exoplayer2.Video
{
    public interface IVideoListener
    {
    }
}
