/*
 * Application configuration: store, privacy and subscription links, upgrade and feature flags, a
 * cast app id, and ads keyed by string. It also has the ETag, stale flag and expiry fields of
 * BaseEntity without deriving from it.
 */
using System;
using System.Collections.Generic;
using Core.Domain.Models;

namespace Core.Ui.Prism.Business.Dto
{
    public class AppConfigDto
    {
        public string AppStoreUrl { get; set; }

        public string WebPrivacyUrl { get; set; }

        public string SubscriptionUrl { get; set; }

        public bool ForceUpgrade { get; set; }

        public string CastAppId { get; set; }
        public bool EnableCatchup { get; set; }
        public bool ShowSubscription { get; set; }

        public IDictionary<string, AdItemDto> Ads { get; set; }

        public string ETag { get; set; }

        public bool IsStale { get; set; }

        public DateTime ExpireAt { get; set; }
    }
}
