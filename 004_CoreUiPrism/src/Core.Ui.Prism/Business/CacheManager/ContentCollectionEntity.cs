/*
 * Entities saved through the repository: a base with ETag, a stale flag that MakeStale sets, and
 * an expiry time, extended by a titled list of catalog items.
 */
using System;
using System.Collections.Generic;

namespace Core.Ui.Prism.Business.CacheManager
{
    public class BaseEntity
    {
        public string ETag { get; set; }

        public bool IsStale { get; set; }

        public DateTime ExpireAt { get; set; }
    }

    public class ContentCollectionEntity : BaseEntity
    {
        public string Title { get; set; }

        public IList<CatalogItem> Items { get; set; }
    }
}
