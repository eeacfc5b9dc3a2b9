// Stand-in for ExoPlayer: DASH media source. This player parses no media: the manifest is opened as any media address is.
using Com.Google.Android.Exoplayer2.Upstream;

namespace Com.Google.Android.Exoplayer2.Source.Dash
{
    public static class DashMediaSource
    {
        public sealed class Factory : Java.Lang.Object
        {
            private readonly ProgressiveMediaSource.Factory _factory;

            public Factory(IDataSourceFactory dataSourceFactory)
            {
                _factory = new ProgressiveMediaSource.Factory(dataSourceFactory);
            }

            /// <summary>
            /// Unlike ExoPlayer, no manifest is parsed here.
            /// </summary>
            public IMediaSource CreateMediaSource(global::Android.Net.Uri uri) => _factory.CreateMediaSource(uri);
        }
    }
}
