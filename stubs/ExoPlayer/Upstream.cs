// Stand-in for ExoPlayer: Upstream, the HTTP data source (user agent, request properties) and load error policies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Com.Google.Android.Exoplayer2.Upstream
{
    public interface IDataSourceFactory
    {
    }

    public static class HttpDataSource
    {
        public sealed class RequestProperties : Java.Lang.Object
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public void Set(string name, string value)
            {
                lock (_values)
                    _values[name] = value;
            }

            internal KeyValuePair<string, string>[] Snapshot()
            {
                lock (_values)
                    return _values.ToArray();
            }
        }

        public class HttpDataSourceException : Java.Lang.Throwable
        {
            public HttpDataSourceException(string message)
                : base(message)
            {
            }
        }

        public sealed class InvalidResponseCodeException : HttpDataSourceException
        {
            /// <summary>
            /// The code goes only into the message, whereas ExoPlayer's exception also keeps it in
            /// a responseCode field.
            /// </summary>
            public InvalidResponseCodeException(int responseCode)
                : base("Response code: " + responseCode)
            {
            }
        }
    }

    public class DefaultHttpDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly string _userAgent;

        public DefaultHttpDataSourceFactory(string userAgent)
        {
            _userAgent = userAgent;
        }

        public HttpDataSource.RequestProperties DefaultRequestProperties { get; } = new HttpDataSource.RequestProperties();

        // Opens the address with the user agent and request properties; throws on a non-2xx answer or no connection.
        internal async Task OpenAsync(global::Android.Net.Uri uri, CancellationToken cancellation)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, uri.ToString());
            if (!string.IsNullOrEmpty(_userAgent))
                request.Headers.TryAddWithoutValidation("User-Agent", _userAgent);
            foreach (var property in DefaultRequestProperties.Snapshot())
                request.Headers.TryAddWithoutValidation(property.Key, property.Value);

            HttpResponseMessage response;
            try
            {
                response = await Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellation);
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || (e is TaskCanceledException && !cancellation.IsCancellationRequested))
            {
                throw new HttpDataSource.HttpDataSourceException("Unable to connect to " + uri + ": " + e.Message);
            }
            // Only the status is checked and the body is never read, unlike ExoPlayer's data
            // source, which goes on to stream the content.
            using (response)
            {
                if (!response.IsSuccessStatusCode)
                    throw new HttpDataSource.InvalidResponseCodeException((int)response.StatusCode);
            }
        }
    }

    public interface ILoadErrorHandlingPolicy
    {
        long GetRetryDelayMsFor(int dataType, long loadDurationMs, Java.Lang.Throwable exception, int errorCount);

        int GetMinimumLoadableRetryCount(int dataType);
    }

    public class DefaultLoadErrorHandlingPolicy : Java.Lang.Object, ILoadErrorHandlingPolicy
    {
        // Retries a failed load after a growing delay (0 s, 1 s, 2 s … at most 5 s).
        public virtual long GetRetryDelayMsFor(int dataType, long loadDurationMs, Java.Lang.Throwable exception, int errorCount)
        {
            // The exception is ignored, so every error gets a delay, whereas ExoPlayer's default
            // answers C.TimeUnset (no retry) for some kinds of exception; in the HLS loop a
            // failing load waits 0, 1 and 2 s, then the fourth failure is thrown.
            return Math.Min((errorCount - 1) * 1000L, 5000L);
        }

        public virtual int GetMinimumLoadableRetryCount(int dataType) => 3;
    }
}
