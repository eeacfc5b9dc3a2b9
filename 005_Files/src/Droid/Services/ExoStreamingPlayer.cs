/*
 * Plays a stream URL through ExoPlayer and reports back through two commands: OnPlayerStateChanged
 * receives PlayerState values and OnError receives a PlaybackException. StartMedia releases any
 * previous player, chooses an HLS, DASH or progressive source from the MIME type, then builds a
 * new player that listens to its own events. Only the HLS source gets the policy that stops
 * retrying after an HTTP error response. Player callbacks become states: Playing or Paused from
 * OnIsPlayingChanged, Buffering or Ended from OnPlayerStateChanged. Play and Pause do nothing
 * without a player, and Stop releases it and reports Stopped.
 */
using System.Windows.Input;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Source.Dash;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Upstream;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Services;
using Core.Ui.Prism.Views.Controls;
using Droid.TV.Renderers;
using Xamarin.Essentials;

namespace Droid.Services
{
    public class ExoStreamingPlayer : Java.Lang.Object, IStreamingPlayer, IPlayerEventListener
    {
        private SimpleExoPlayer _player;

        public ICommand OnError { get; set; }

        public ICommand OnPlayerStateChanged { get; set; }

        public void StartMedia(string mediaUrl, string mimeType, string ua, string title)
        {
            ReleasePlayer();

            var dataSourceFactory = new DefaultHttpDataSourceFactory(ua);
            var uri = Android.Net.Uri.Parse(mediaUrl);
            // The MIME types are compared exactly, so any other value, including null, falls
            // through to the progressive source.
            IMediaSource mediaSource = mimeType == "application/vnd.apple.mpegurl"
                ? new HlsMediaSource.Factory(dataSourceFactory).SetLoadErrorHandlingPolicy(new MyExoLoadErrorHandlingPolicy()).CreateMediaSource(uri)
                : mimeType == "application/dash"
                    ? new DashMediaSource.Factory(dataSourceFactory).CreateMediaSource(uri)
                    : new ProgressiveMediaSource.Factory(dataSourceFactory).CreateMediaSource(uri);

            // The player is built on the current activity, so StartMedia needs an activity to be
            // running.
            _player = new SimpleExoPlayer.Builder(Platform.CurrentActivity).Build();
            _player.AddListener(this);
            _player.PlayWhenReady = true;
            // Opening is raised before Prepare so that it comes ahead of any state the listener
            // reports for this stream.
            RaiseState(MediaPlayerControl.PlayerState.Opening);
            _player.Prepare(mediaSource, true, true);
        }

        public void Play()
        {
            if (_player != null)
            {
                _player.PlayWhenReady = true;
            }
        }

        public void Pause()
        {
            if (_player != null)
            {
                _player.PlayWhenReady = false;
            }
        }

        public void Stop()
        {
            if (_player != null)
            {
                ReleasePlayer();
                RaiseState(MediaPlayerControl.PlayerState.Stopped);
            }
        }

        /// <summary>
        /// Clearing the field after Release keeps Play, Pause and Stop from touching a released
        /// player.
        /// </summary>
        private void ReleasePlayer()
        {
            _player?.Release();
            _player = null;
        }

        private void RaiseState(MediaPlayerControl.PlayerState state)
        {
            OnPlayerStateChanged?.Execute(state);
        }

        void IPlayerEventListener.OnIsPlayingChanged(bool isPlaying)
        {
            RaiseState(isPlaying ? MediaPlayerControl.PlayerState.Playing : MediaPlayerControl.PlayerState.Paused);
        }

        void IPlayerEventListener.OnPlayerStateChanged(bool playWhenReady, int playbackState)
        {
            // Ready and idle states raise nothing here; Playing comes only from
            // OnIsPlayingChanged.
            switch (playbackState)
            {
                case Player.StateBuffering:
                    RaiseState(MediaPlayerControl.PlayerState.Buffering);
                    break;
                case Player.StateEnded:
                    RaiseState(MediaPlayerControl.PlayerState.Ended);
                    break;
            }
        }

        void IPlayerEventListener.OnPlayerError(ExoPlaybackException e)
        {
            // For a source error with the message "Response code: 404", ErrorCode becomes
            // "HTTP_404" and DisplayError becomes "Stream Offline". Other error types get a null
            // ErrorCode.
            var fail = e.SourceException?.Message ?? e.Message;
            OnError?.Execute(new PlaybackException(fail, e)
            {
                ErrorCode = e.Type == ExoPlaybackException.TypeSource ? "HTTP_" + fail.Replace("Response code: ", "") : null,
                DisplayError = e.Type == ExoPlaybackException.TypeSource ? "Stream Offline" : "Unknown playback issue"
            });
        }
    }
}
