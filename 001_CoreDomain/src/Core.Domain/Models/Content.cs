/*
 * Abstract base for catalog items: each subclass fixes ContentMediaType, and Page decides which
 * Catalog section an item falls into. The other members are mutable display and link data; only
 * SubTitle is virtual.
 */
namespace Core.Domain.Models
{
    public abstract class Content
    {
        public abstract ContentMediaType ContentMediaType { get; }

        public string ContentId { get; set; }
        public int Page { get; set; }

        public string Title { get; set; }
        public virtual string SubTitle { get; set; }
        public string TagHighlight { get; set; }
        public string ThumbUrl { get; set; }
        public string PlayImageUrl { get; set; }
        public string FeatureImageUrl { get; set; }

        public string ShareLinkUrl { get; set; }
        public string LikeLinkUrl { get; set; }
        public bool IsFeatured { get; set; }
    }
}
