/*
 * Playback details for one content item: the URL, headers and user agent for the player, cast
 * support, MIME type, a monetize flag, an ad tag and a web URL.
 */
using System.Collections.Generic;

namespace Core.Domain.Models
{
    public class MediaObject
    {
        private string _mediaUrlForCast;

        public string PlayerUserAgent { get; set; }
        public IDictionary<string, string> PlayerHttpRequestHeaders { get; set; }
        public string MediaUrl { get; set; }
        public string UStreamPollUrl { get; set; }

        public string CastMediaUrl
        {
            get
            {
                // A null or empty cast URL falls back to MediaUrl, so assigning null or "" brings
                // the fallback back.
                if (!string.IsNullOrEmpty(_mediaUrlForCast))
                {
                    return _mediaUrlForCast;
                }

                return MediaUrl;
            }
            set { _mediaUrlForCast = value; }
        }

        public bool CastSupported { get; set; }
        public MimeType MimeType { get; set; }
        public bool Monetize { get; set; }
        public string AdTag { get; set; }
        public string WebUrl { get; set; }
    }
}
