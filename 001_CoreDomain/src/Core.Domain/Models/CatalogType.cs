/*
 * Lists catalog kinds, and LiveTv, listed first, is the unset default.
 */
namespace Core.Domain.Models
{
    public enum CatalogType
    {
        LiveTv,
        Radio,
        Ondemand,
        Other
    }
}
