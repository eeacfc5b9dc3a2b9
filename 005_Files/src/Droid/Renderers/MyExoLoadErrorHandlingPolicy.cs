using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Upstream;

namespace Droid.TV.Renderers
{
    public class MyExoLoadErrorHandlingPolicy : DefaultLoadErrorHandlingPolicy
    {
        public override long GetRetryDelayMsFor(int dataType, long loadDurationMs, Java.Lang.Throwable exception, int errorCount)
        {
            // The server answered with an error: the stream is offline, report it instead of retrying
            if (exception is HttpDataSource.InvalidResponseCodeException)
            {
                return C.TimeUnset;
            }

            return base.GetRetryDelayMsFor(dataType, loadDurationMs, exception, errorCount);
        }
    }
}
