/*
 * Record shapes stored by the LiteDB cache managers: a base with a key and an expiry time, and
 * subclasses for a flattened catalog, a media object with an optional linked text key, and a text
 * value.
 */
using System;
using Core.Domain.Models;

namespace Core.Ui.Prism.Business.CacheManager
{
    internal class CacheEntry
    {
        public string Key { get; set; }

        public DateTime ExpireAt { get; set; }
    }

    internal class CatalogCacheEntry : CacheEntry
    {
        public string Etag { get; set; }

        public CatalogType CatalogType { get; set; }
        public Content[] Contents { get; set; }
        public CatalogPage[] CatalogPages { get; set; }
    }

    internal class MediaCacheEntry : CacheEntry
    {
        public MediaObject Media { get; set; }

        /// <summary>
        /// Key of a linked text entry in proto_responses, which the media manager's Remove deletes
        /// before the media entry.
        /// </summary>
        public string ProtoCacheKey { get; set; }
    }

    internal class TextCacheEntry : CacheEntry
    {
        public string Value { get; set; }
    }
}
