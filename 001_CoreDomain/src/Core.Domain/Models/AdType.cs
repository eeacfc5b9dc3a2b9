/*
 * Kinds of ad; NoAd is the default value and is the one Catalog assigns when a page's ad placement
 * is invalid.
 */
namespace Core.Domain.Models
{
    public enum AdType
    {
        NoAd,
        Banner,
        Medium,
        Native,
        NativeBanner,
        Interstitial,
        Vast
    }
}
