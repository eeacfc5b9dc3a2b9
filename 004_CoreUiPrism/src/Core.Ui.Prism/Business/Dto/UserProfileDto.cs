/*
 * User profile with email and its verification state, subscription status and auth hashes; the
 * derived flags are computed from the stored fields on each read.
 */
using System;
using Core.Domain.Models;

namespace Core.Ui.Prism.Business.Dto
{
    public class UserProfileDto
    {
        public string Id { get; set; }

        public string Email { get; set; }

        public bool HasEmail => !string.IsNullOrEmpty(Email);

        public bool EmailVerified { get; set; }

        public SubscriptionStatusDto Subscription { get; set; }

        public string EmailAuthHash { get; set; }

        public string ExternalIdAuthHash { get; set; }
    }

    public class SubscriptionStatusDto
    {
        public bool HasSubscription => !string.IsNullOrEmpty(SubscriptionId);

        /// <summary>
        /// A null ExpireAt makes this comparison false, so a subscription with no expiry never
        /// counts as expired; the check uses UTC now.
        /// </summary>
        public bool HasSubscriptionExpired => ExpireAt < DateTimeOffset.UtcNow;

        public bool IsEnabled { get; set; }

        public bool IsActive { get; set; }

        public DateTimeOffset? ExpireAt { get; set; }

        public string CustomerId { get; set; }

        public string SubscriptionId { get; set; }

        public string Status { get; set; }

        public string StatusReason { get; set; }

        public decimal? Price { get; set; }
    }
}
