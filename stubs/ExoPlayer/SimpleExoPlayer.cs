// Stand-in for ExoPlayer: SimpleExoPlayer, which opens its media source and reports states and errors to its listeners.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;

namespace Com.Google.Android.Exoplayer2
{
    public class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        private readonly List<IPlayerEventListener> _listeners = new List<IPlayerEventListener>();
        private MediaSourceBase _source;
        private CancellationTokenSource _load;
        private int _playbackState = Player.StateIdle;
        private bool _playWhenReady;
        private bool _isPlaying;
        private bool _isLoading;
        private bool _released;

        private SimpleExoPlayer()
        {
        }

        public bool PlayWhenReady
        {
            get => _playWhenReady;
            set
            {
                if (_playWhenReady == value)
                    return;
                _playWhenReady = value;
                Notify(l => l.OnPlayerStateChanged(value, _playbackState));
                UpdateIsPlaying();
            }
        }

        public void AddListener(IPlayerEventListener listener)
        {
            lock (_listeners)
                _listeners.Add(listener);
        }

        /// <summary>
        /// resetPosition and resetState are ignored: each call replaces the source and starts a new
        /// load.
        /// </summary>
        public void Prepare(IMediaSource mediaSource, bool resetPosition, bool resetState)
        {
            if (_released)
                return;
            _source = (MediaSourceBase)mediaSource;
            Load();
        }

        public void Retry()
        {
            if (!_released && _source != null && _playbackState == Player.StateIdle)
                Load();
        }

        // Frees the player without telling the listeners; a callback under way ends first, as on the device's one main thread.
        public void Release()
        {
            lock (_listeners)
            {
                _released = true;
                _listeners.Clear();
            }
            _load?.Cancel();
            SetLoading(false);
            SetState(Player.StateIdle);
        }

        private async void Load()
        {
            _load?.Cancel();
            var load = _load = new CancellationTokenSource();
            // As on the device's playback thread, loading starts after the call has returned.
            await Task.Yield();
            if (load.IsCancellationRequested)
                return;
            SetState(Player.StateBuffering);
            SetLoading(true);
            try
            {
                await _source.LoadAsync(load.Token);
            }
            catch (Java.Lang.Throwable cause)
            {
                if (load.IsCancellationRequested)
                    return;
                SetLoading(false);
                var error = ExoPlaybackException.CreateForSource(cause);
                SetState(Player.StateIdle);
                Notify(l => l.OnPlayerError(error));
                return;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            // Ready comes as soon as the source opens and nothing is decoded, so StateEnded is
            // never reached, unlike ExoPlayer, which ends when the media runs out.
            if (!load.IsCancellationRequested)
                SetState(Player.StateReady);
        }

        private void SetState(int state)
        {
            if (_playbackState == state)
                return;
            _playbackState = state;
            Notify(l => l.OnPlayerStateChanged(_playWhenReady, state));
            UpdateIsPlaying();
        }

        private void SetLoading(bool isLoading)
        {
            if (_isLoading == isLoading)
                return;
            _isLoading = isLoading;
            Notify(l => l.OnLoadingChanged(isLoading));
        }

        private void UpdateIsPlaying()
        {
            var isPlaying = _playWhenReady && _playbackState == Player.StateReady;
            if (_isPlaying == isPlaying)
                return;
            _isPlaying = isPlaying;
            Notify(l => l.OnIsPlayingChanged(isPlaying));
        }

        private void Notify(Action<IPlayerEventListener> callback)
        {
            lock (_listeners)
            {
                foreach (var listener in _listeners.ToArray())
                {
                    if (!_released)
                        callback(listener);
                }
            }
        }

        public sealed class Builder : Java.Lang.Object
        {
            public Builder(global::Android.Content.Context context)
            {
            }

            public Builder SetTrackSelector(TrackSelector trackSelector) => this;

            /// <summary>
            /// The context and track selector given to the builder are ignored.
            /// </summary>
            public SimpleExoPlayer Build() => new SimpleExoPlayer();
        }
    }
}
