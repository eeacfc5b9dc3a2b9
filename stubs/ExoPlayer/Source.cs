// Stand-in for ExoPlayer: media sources (progressive, ads-wrapped) and the source-side types the renderer names.
using System.Threading;
using System.Threading.Tasks;
using Com.Google.Android.Exoplayer2.Upstream;

namespace Com.Google.Android.Exoplayer2.Source
{
    public interface IMediaSource
    {
    }

    // What the player loads: each source opens its address through its data source factory.
    public abstract class MediaSourceBase : Java.Lang.Object, IMediaSource
    {
        internal abstract Task LoadAsync(CancellationToken cancellation);
    }

    public sealed class ProgressiveMediaSource : MediaSourceBase
    {
        private readonly DefaultHttpDataSourceFactory _dataSourceFactory;
        private readonly global::Android.Net.Uri _uri;

        private ProgressiveMediaSource(DefaultHttpDataSourceFactory dataSourceFactory, global::Android.Net.Uri uri)
        {
            _dataSourceFactory = dataSourceFactory;
            _uri = uri;
        }

        internal override Task LoadAsync(CancellationToken cancellation) => _dataSourceFactory.OpenAsync(_uri, cancellation);

        public sealed class Factory : Java.Lang.Object
        {
            private readonly IDataSourceFactory _dataSourceFactory;

            public Factory(IDataSourceFactory dataSourceFactory)
            {
                _dataSourceFactory = dataSourceFactory;
            }

            /// <summary>
            /// A factory that is not a DefaultHttpDataSourceFactory fails this cast with
            /// InvalidCastException, whereas ExoPlayer accepts any DataSource.Factory.
            /// </summary>
            public ProgressiveMediaSource CreateMediaSource(global::Android.Net.Uri uri) => new ProgressiveMediaSource((DefaultHttpDataSourceFactory)_dataSourceFactory, uri);
        }
    }

    public sealed class TrackGroupArray : Java.Lang.Object
    {
    }

    public sealed class BehindLiveWindowException : Java.Lang.Throwable
    {
    }
}

namespace Com.Google.Android.Exoplayer2.Source.Ads
{
    public interface IAdsLoader
    {
    }

    public interface IAdViewProvider
    {
    }

    // Content with ads inserted by the ads loader: the content is what gets loaded.
    public sealed class AdsMediaSource : MediaSourceBase
    {
        private readonly MediaSourceBase _contentMediaSource;

        /// <summary>
        /// The ad data source factory, ads loader and ad view provider are dropped here.
        /// </summary>
        public AdsMediaSource(IMediaSource contentMediaSource, IDataSourceFactory adDataSourceFactory, IAdsLoader adsLoader, IAdViewProvider adViewProvider)
        {
            _contentMediaSource = (MediaSourceBase)contentMediaSource;
        }

        internal override Task LoadAsync(CancellationToken cancellation) => _contentMediaSource.LoadAsync(cancellation);
    }
}
