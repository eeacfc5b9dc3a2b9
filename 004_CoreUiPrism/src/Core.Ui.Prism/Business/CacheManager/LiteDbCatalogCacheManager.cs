/*
 * Caches Catalog objects in the LiteDB collection catalog_entries, opening and disposing a new
 * database connection on every call, so no connection is held between calls. Set replaces any
 * entry with the same key by a flattened CatalogCacheEntry. Get rebuilds a Catalog from that entry
 * and evicts it once it has expired. Remove and ClearAll delete one key or the whole collection.
 * Entries are found by their Key property, not by document id.
 */
using System;
using Core.Domain;
using Core.Domain.Models;
using LiteDB;
using Prism.Events;

namespace Core.Ui.Prism.Business.CacheManager
{
    public class LiteDbCatalogCacheManager : ICacheManager<Catalog>
    {
        private readonly string _dbPath;

        public LiteDbCatalogCacheManager(string dbPath)
        {
            _dbPath = dbPath;
        }
        /// <summary>
        /// An expiryMinutes of 0 stores DateTime.MaxValue, so the entry never expires; otherwise it
        /// expires that many minutes from local now, e.g. 30 at 10:00 gives 10:30, and a negative
        /// value gives a time already past.
        /// </summary>
        public void Set(string key, Catalog cacheObj, int expiryMinutes = 0)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<CatalogCacheEntry>("catalog_entries", BsonAutoId.Int32);
                // Deleting by Key first keeps one entry per key, since the insert below uses a new
                // random id and would otherwise add a second document.
                collection.DeleteMany(x => x.Key == key);

                CatalogCacheEntry ent = new CatalogCacheEntry
                {
                    Key = key,
                    ExpireAt = expiryMinutes == 0 ? DateTime.MaxValue : DateTime.Now.AddMinutes(expiryMinutes),
                    CatalogType = cacheObj.CatalogType,
                    Contents = cacheObj.AllContents,
                    CatalogPages = cacheObj.Pages,
                    Etag = cacheObj.ETag
                };

                // The document id is a fresh GUID string, not the key, which is why Get and Remove
                // match on the Key field.
                collection.Insert(Guid.NewGuid().ToString("N"), ent);
            }
        }

        public Catalog Get(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<CatalogCacheEntry>("catalog_entries", BsonAutoId.Int32);
                CatalogCacheEntry ent = collection.FindOne(x => x.Key == key);

                if (ent == null)
                {
                    return null;
                }

                // An expired entry is deleted on read and reported as a miss, the same as an
                // absent key.
                if (ent.ExpireAt < DateTime.Now)
                {
                    collection.DeleteMany(x => x.Key == key);
                    return null;
                }

                return new Catalog(ent.Contents, ent.CatalogType, ent.Etag, ent.CatalogPages);
            }
        }

        public void ClearAll()
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                conn.DropCollection("catalog_entries");
            }
        }

        public void Remove(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<CatalogCacheEntry>("catalog_entries", BsonAutoId.Int32);
                collection.DeleteMany(x => x.Key == key);
            }
        }

        public void Set(string key, string relatedKey, Catalog cacheObj, int expiryMinutes = 0)
        {
            // Catalog entries carry no related key, so this overload throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
