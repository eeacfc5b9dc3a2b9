/*
 * Holds the app's runtime settings (service endpoint URIs, external links, cast flags and cache
 * timing), with defaults assigned in the constructor. The three Get…Url methods build absolute
 * URLs by joining a relative path onto ApiEndpoint, ContentEndpoint or IdServerEndpoint, so those
 * endpoints must be non-null when the methods are called. Notice and SubscriptionUrl have no
 * default and stay null until set.
 */
using System;

namespace Core.Domain.Models
{
    public class AppConfig
    {
        public string ETag { get; set; }

        public AppConfig()
        {
            ExpiryMins = 1;
            // CreatedAt is placed ExpiryMins + 1 minutes in the past (2 minutes with ExpiryMins of
            // 1), so a fresh default already predates its expiry window. It uses local time, not
            // UTC.
            CreatedAt = DateTime.Now.AddMinutes(-(ExpiryMins + 1));

            WebHelpUrl = "http://www.quasabex.com/app/help";
            WebPrivacyUrl = "https://www.quasabex.com/privacy.html";
            AppStoreUrl = "http://play.google.com/store/apps/details?id=com.example.quasabex";
            FeedbackUrl = "https://m.me/bdcastapp";
            AppLinkUrl = "https://applink.example/quasabex";
            AppPreviewImageUrl =
                "https://lh3.googleusercontent.com/gxzCNsw32yYgPXLQXcmeQS6xuFOg7iakiLtovquZyM5WhNRHEE_UCaYeSKbTQLEhJQo=h900";

            ApiEndpoint = new Uri(DefaultApiEndpoint);
            ContentEndpoint = new Uri(DefaultContentEndpoint);
            IdServerEndpoint = new Uri("https://account.quasabex.com");
            CastAppId = "CAST_APP_ID";
            ETag = "default_etag";
        }

        /// <summary>
        /// Left unset, this is LiveTv, the enum's first member.
        /// </summary>
        public CatalogType HomeCatalog { get; set; }

        private string DefaultApiEndpoint => "https://api.quasabex.com/v2";
        private string DefaultContentEndpoint => "https://www.quasabex.com/v2";
        public int ExpiryMins { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool ForceUpgrade { get; set; }
        public bool CastEnabled { get; set; }
        public string CastAppId { get; set; }

        public string Notice { get; set; }
        public string AppStoreUrl { get; set; }
        public string AppPreviewImageUrl { get; set; }
        public string AppLinkUrl { get; set; }
        public string WebHelpUrl { get; set; }
        public string WebPrivacyUrl { get; set; }
        public string FeedbackUrl { get; set; }
        public string SubscriptionUrl { get; set; }

        public Uri ApiEndpoint { get; set; }
        public Uri ContentEndpoint { get; set; }
        public Uri IdServerEndpoint { get; set; }

        /// <summary>
        /// Unlike the other two builders, apiPath is resolved directly against IdServerEndpoint, so
        /// standard relative-URI rules apply: a leading slash replaces any base path.
        /// </summary>
        public string GetAbsoluteIdentityUrl(string apiPath)
        {
            return new Uri(IdServerEndpoint, apiPath).AbsoluteUri;
        }

        /// <summary>
        /// Prefixes apiPath with the endpoint's own path before resolving, so the version segment
        /// survives. Path "/v2" with "/items" gives "/v2/items". apiPath needs a leading slash,
        /// because "items" would give "/v2items".
        /// </summary>
        public string GetAbsoluteApiUrl(string apiPath)
        {
            var path = ApiEndpoint.AbsolutePath + apiPath;
            return new Uri(ApiEndpoint, path).AbsoluteUri;
        }

        /// <summary>
        /// Uses the same path-joining rule as GetAbsoluteApiUrl, applied to ContentEndpoint.
        /// </summary>
        public string GetAbsoluteContentUrl(string apiPath)
        {
            var path = ContentEndpoint.AbsolutePath + apiPath;
            return new Uri(ContentEndpoint, path).AbsoluteUri;
        }
    }
}
