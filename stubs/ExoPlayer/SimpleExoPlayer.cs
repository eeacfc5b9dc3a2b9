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
        private bool _playWhenReady;
        private bool _isPlaying;
        private bool _isLoading;
        private bool _released;

        private SimpleExoPlayer()
        {
        }

        public int PlaybackState { get; private set; } = Player.StateIdle;

        public ExoPlaybackException PlaybackError { get; private set; }

        public bool IsPlaying => _isPlaying;

        public bool PlayWhenReady
        {
            get => _playWhenReady;
            set
            {
                if (_playWhenReady == value)
                    return;
                _playWhenReady = value;
                Notify(l => l.OnPlayerStateChanged(value, PlaybackState));
                UpdateIsPlaying();
            }
        }

        public void AddListener(IPlayerEventListener listener)
        {
            lock (_listeners)
                _listeners.Add(listener);
        }

        public void RemoveListener(IPlayerEventListener listener)
        {
            lock (_listeners)
                _listeners.Remove(listener);
        }

        public void Prepare(IMediaSource mediaSource, bool resetPosition, bool resetState)
        {
            if (_released)
                return;
            _source = (MediaSourceBase)mediaSource;
            Load();
        }

        public void Retry()
        {
            if (!_released && _source != null && PlaybackState == Player.StateIdle)
                Load();
        }

        public void Stop()
        {
            _load?.Cancel();
            SetLoading(false);
            SetState(Player.StateIdle);
        }

        // Frees the player without telling the listeners.
        public void Release()
        {
            _released = true;
            lock (_listeners)
                _listeners.Clear();
            Stop();
        }

        private async void Load()
        {
            _load?.Cancel();
            var load = _load = new CancellationTokenSource();
            // As on the device's playback thread, loading starts after the call has returned.
            await Task.Yield();
            if (load.IsCancellationRequested)
                return;
            PlaybackError = null;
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
                PlaybackError = ExoPlaybackException.CreateForSource(cause);
                SetState(Player.StateIdle);
                Notify(l => l.OnPlayerError(PlaybackError));
                return;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (!load.IsCancellationRequested)
                SetState(Player.StateReady);
        }

        private void SetState(int state)
        {
            if (PlaybackState == state)
                return;
            PlaybackState = state;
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
            var isPlaying = _playWhenReady && PlaybackState == Player.StateReady;
            if (_isPlaying == isPlaying)
                return;
            _isPlaying = isPlaying;
            Notify(l => l.OnIsPlayingChanged(isPlaying));
        }

        private void Notify(Action<IPlayerEventListener> callback)
        {
            IPlayerEventListener[] listeners;
            lock (_listeners)
                listeners = _listeners.ToArray();
            foreach (var listener in listeners)
                callback(listener);
        }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly global::Android.Content.Context _context;
            private TrackSelector _trackSelector;

            public Builder(global::Android.Content.Context context)
            {
                _context = context;
            }

            public Builder SetTrackSelector(TrackSelector trackSelector)
            {
                _trackSelector = trackSelector;
                return this;
            }

            public SimpleExoPlayer Build() => new SimpleExoPlayer();
        }
    }
}
