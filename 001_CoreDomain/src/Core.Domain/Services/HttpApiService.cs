/*
 * Builds and sends GET, POST and DELETE requests through one shared HttpClient. Every request goes
 * through CreateRequest. CreateRequest may swap the URL's scheme, host and port for the
 * QUASABEX_API override. It then adds a bearer token and device headers taken from the parameters
 * last passed to RequestParam. Those parameters stay on the instance until replaced, so callers
 * set them before each request. Passing null sends requests without any of these headers.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Core.Domain.Models;

namespace Core.Domain.Services
{
    public class HttpApiService
    {
        /// <summary>
        /// Static, so every instance sends through the same client and its connection pool.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private readonly Uri _apiOverride;
        private ApiRequestParameters _reqParams;

        public HttpApiService()
        {
            // QUASABEX_API sends every request to another scheme, host and port (the backend stand-in)
            var api = Environment.GetEnvironmentVariable("QUASABEX_API");
            // An unset or empty variable leaves URLs unchanged; a value that is not an absolute
            // URI makes the constructor throw.
            _apiOverride = string.IsNullOrEmpty(api) ? null : new Uri(api);
        }

        public void RequestParam(ApiRequestParameters reqParams)
        {
            _reqParams = reqParams;
        }

        public Task<HttpResponseMessage> Get(string url, bool conditional = false, string eTag = null)
        {
            var request = CreateRequest(HttpMethod.Get, url);
            if (conditional && !string.IsNullOrEmpty(eTag))
            {
                // Added only for a conditional GET that has an ETag, so the server can answer 304
                // Not Modified.
                request.Headers.TryAddWithoutValidation("If-None-Match", eTag);
            }

            return Client.SendAsync(request);
        }

        public Task<HttpResponseMessage> Post(string url, HttpContent content)
        {
            var request = CreateRequest(HttpMethod.Post, url);
            request.Content = content;
            return Client.SendAsync(request);
        }

        public Task<HttpResponseMessage> Delete(string url, HttpContent content)
        {
            var request = CreateRequest(HttpMethod.Delete, url);
            request.Content = content;
            return Client.SendAsync(request);
        }

        private HttpRequestMessage CreateRequest(HttpMethod method, string url)
        {
            var uri = new Uri(url);
            if (_apiOverride != null)
            {
                // Path and query stay as given; only scheme, host and port come from the override.
                uri = new UriBuilder(uri)
                {
                    Scheme = _apiOverride.Scheme,
                    Host = _apiOverride.Host,
                    Port = _apiOverride.Port
                }.Uri;
            }

            var request = new HttpRequestMessage(method, uri);
            var p = _reqParams;
            // No parameters means no Authorization header and no device headers.
            if (p == null)
            {
                return request;
            }

            if (!string.IsNullOrEmpty(p.AuthToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", p.AuthToken);
            }

            // the device headers the backend reads: the build it checks, and what the app token is made of
            AddHeader(request, "X-Platform", p.Platform);
            AddHeader(request, "X-Device-Id", p.DeviceId);
            AddHeader(request, "X-App-Build", p.AppVersioncode);
            AddHeader(request, "X-Timestamp", p.TimeStamp.ToString());
            return request;
        }

        /// <summary>
        /// Null or empty values are skipped rather than sent as blank headers.
        /// </summary>
        private static void AddHeader(HttpRequestMessage request, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                request.Headers.TryAddWithoutValidation(name, value);
            }
        }
    }
}
