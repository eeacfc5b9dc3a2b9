// Stand-in for ExoPlayer: ExoPlaybackException, a playback error of a given type with its cause.
namespace Com.Google.Android.Exoplayer2
{
    public sealed class ExoPlaybackException : Java.Lang.Throwable
    {
        public const int TypeSource = 0;
        public const int TypeRenderer = 1;
        public const int TypeUnexpected = 2;
        public const int TypeOutOfMemoryError = 4;

        private ExoPlaybackException(int type, Java.Lang.Throwable cause)
            : base(cause.Message, cause)
        {
            Type = type;
        }

        public int Type { get; }

        /// <summary>
        /// A type other than TypeSource gives null here, unlike ExoPlayer, whose accessor throws
        /// IllegalStateException; the three accessors below do the same.
        /// </summary>
        public Java.Lang.Throwable SourceException => Type == TypeSource ? Cause : null;

        public Java.Lang.Throwable RendererException => Type == TypeRenderer ? Cause : null;

        public Java.Lang.Throwable UnexpectedException => Type == TypeUnexpected ? Cause : null;

        public Java.Lang.Throwable OutOfMemoryError => Type == TypeOutOfMemoryError ? Cause : null;

        public static ExoPlaybackException CreateForSource(Java.Lang.Throwable cause) => new ExoPlaybackException(TypeSource, cause);
    }
}
