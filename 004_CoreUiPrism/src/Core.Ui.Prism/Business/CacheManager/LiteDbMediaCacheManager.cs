/*
 * Caches MediaObject instances in the LiteDB collection media_entries, opening a new connection
 * for each call. Set stores each object with its key as both the document id and the Key field.
 * The relatedKey overload also records the key of a text entry in proto_responses, the collection
 * the text cache manager uses. Remove follows that link and deletes the text entry before the
 * media entry. Get evicts expired entries when it reads them.
 */
using System;
using Core.Domain;
using Core.Domain.Models;
using LiteDB;
using Prism.Events;

namespace Core.Ui.Prism.Business.CacheManager
{
    public class LiteDbMediaCacheManager : ICacheManager<MediaObject>
    {
        private readonly string _dbPath;

        public LiteDbMediaCacheManager(string dbPath)
        {
            _dbPath = dbPath;
        }
        /// <summary>
        /// A null cacheObj only clears the key, because the old entry is deleted first and nothing
        /// is inserted.
        /// </summary>
        public void Set(string key, MediaObject cacheObj, int expiryMinutes = 0)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<MediaCacheEntry>("media_entries", BsonAutoId.Int32);
                // Clearing by Key first means the Insert below, which uses the key as id, starts
                // from no entry for this key, so Set acts as a replace.
                collection.DeleteMany(x => x.Key == key);

                if (cacheObj != null)
                {
                    MediaCacheEntry ent = new MediaCacheEntry
                    {
                        Key = key,
                        ExpireAt = expiryMinutes == 0 ? DateTime.MaxValue : DateTime.Now.AddMinutes(expiryMinutes),
                        Media = cacheObj
                    };

                    collection.Insert(key, ent);
                }
                else
                {
                    collection.DeleteMany(x => x.Key == key);
                }
            }
        }

        public MediaObject Get(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<MediaCacheEntry>("media_entries", BsonAutoId.Int32);
                MediaCacheEntry ent = collection.FindOne(x => x.Key == key);

                if (ent == null)
                {
                    return null;
                }

                if (ent.ExpireAt < DateTime.Now)
                {
                    // Deleting by id works here because Set inserts with the key as the document
                    // id.
                    collection.Delete(key);
                    return null;
                }

                return ent.Media;
            }
        }

        public void ClearAll()
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                conn.DropCollection("media_entries");
            }
        }

        public void Remove(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<MediaCacheEntry>("media_entries", BsonAutoId.Int32);

                // The entry is read first because its ProtoCacheKey is lost once the media entry
                // is deleted.
                var entry = collection.FindOne(x => x.Key == key);
                
                //if have proto response cache, remove before removing media object.
                if (entry?.ProtoCacheKey != null)
                {
                    conn.GetCollection<TextCacheEntry>("proto_responses", BsonAutoId.Int32).DeleteMany(x => x.Key == entry.ProtoCacheKey);
                }

                // Deleting by Key does nothing when no entry matches, so removing an unknown key
                // is harmless.
                conn.GetCollection<MediaCacheEntry>("media_entries", BsonAutoId.Int32).DeleteMany(x => x.Key == key);
            }
        }

        /// <summary>
        /// Same replace rule as the plain Set, plus ProtoCacheKey set to relatedKey; with a null
        /// relatedKey, Remove treats the entry as having no linked text entry.
        /// </summary>
        public void Set(string key, string relatedKey, MediaObject cacheObj, int expiryMinutes = 0)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<MediaCacheEntry>("media_entries", BsonAutoId.Int32);
                collection.DeleteMany(x => x.Key == key);

                if (cacheObj != null)
                {
                    MediaCacheEntry ent = new MediaCacheEntry
                    {
                        ProtoCacheKey = relatedKey,
                        Key = key,
                        ExpireAt = expiryMinutes == 0 ? DateTime.MaxValue : DateTime.Now.AddMinutes(expiryMinutes),
                        Media = cacheObj
                    };

                    collection.Insert(key, ent);
                }
                else
                {
                    collection.DeleteMany(x => x.Key == key);
                }
            }
        }
    }
}
