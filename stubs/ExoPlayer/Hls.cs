// Stand-in for ExoPlayer: HLS media source (playlist load retried as its load error policy says) and playlist tracker errors.
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Com.Google.Android.Exoplayer2.Upstream;

namespace Com.Google.Android.Exoplayer2.Source.Hls
{
    public sealed class HlsMediaSource : MediaSourceBase
    {
        private readonly DefaultHttpDataSourceFactory _dataSourceFactory;
        private readonly ILoadErrorHandlingPolicy _policy;
        private readonly global::Android.Net.Uri _uri;

        private HlsMediaSource(DefaultHttpDataSourceFactory dataSourceFactory, ILoadErrorHandlingPolicy policy, global::Android.Net.Uri uri)
        {
            _dataSourceFactory = dataSourceFactory;
            _policy = policy;
            _uri = uri;
        }

        /// <summary>
        /// Only the playlist address is opened, with retries, and nothing is parsed, whereas
        /// ExoPlayer's HLS source reads the playlist and then its media segments.
        /// </summary>
        internal override async Task LoadAsync(CancellationToken cancellation)
        {
            var watch = Stopwatch.StartNew();
            for (var errorCount = 1; ; errorCount++)
            {
                try
                {
                    await _dataSourceFactory.OpenAsync(_uri, cancellation);
                    return;
                }
                catch (HttpDataSource.HttpDataSourceException e)
                {
                    var delay = _policy.GetRetryDelayMsFor(C.DataTypeManifest, watch.ElapsedMilliseconds, e, errorCount);
                    if (delay == C.TimeUnset || errorCount > _policy.GetMinimumLoadableRetryCount(C.DataTypeManifest))
                        throw;
                    await Task.Delay(TimeSpan.FromMilliseconds(delay), cancellation);
                }
            }
        }

        public sealed class Factory : Java.Lang.Object
        {
            private readonly IDataSourceFactory _dataSourceFactory;
            private ILoadErrorHandlingPolicy _policy = new DefaultLoadErrorHandlingPolicy();

            public Factory(IDataSourceFactory dataSourceFactory)
            {
                _dataSourceFactory = dataSourceFactory;
            }

            public Factory SetLoadErrorHandlingPolicy(ILoadErrorHandlingPolicy policy)
            {
                _policy = policy;
                return this;
            }

            /// <summary>
            /// Any other data source factory fails this cast with InvalidCastException, whereas
            /// ExoPlayer accepts any DataSource.Factory.
            /// </summary>
            public HlsMediaSource CreateMediaSource(global::Android.Net.Uri uri) => new HlsMediaSource((DefaultHttpDataSourceFactory)_dataSourceFactory, _policy, uri);
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Hls.Playlist
{
    public sealed class HlsPlaylistTrackerPlaylistResetException : Java.Lang.Throwable
    {
    }

    public sealed class HlsPlaylistTrackerPlaylistStuckException : Java.Lang.Throwable
    {
    }
}
