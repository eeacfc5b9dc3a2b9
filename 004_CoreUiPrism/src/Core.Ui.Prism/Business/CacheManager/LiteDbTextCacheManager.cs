/*
 * Caches non-blank strings in the LiteDB collection proto_responses. The media cache manager
 * clears entries in that same collection when it removes a media entry that holds a linked key.
 * Each entry's document id is its key, so Set and Get work by id, and each call opens and disposes
 * its own database connection. Expired entries are deleted when they are read.
 */
using System;
using Core.Domain;
using Core.Domain.Models;
using LiteDB;
using Prism.Events;

namespace Core.Ui.Prism.Business.CacheManager
{
    public class LiteDbTextCacheManager : ICacheManager<string>
    {
        private readonly string _dbPath;

        public LiteDbTextCacheManager(string dbPath)
        {
            _dbPath = dbPath;
        }
        /// <summary>
        /// A null, empty or whitespace-only value leaves the key deleted with nothing stored, so
        /// Set also acts as a delete; expiryMinutes of 0 means never expire.
        /// </summary>
        public void Set(string key, string cacheObj, int expiryMinutes = 0)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<TextCacheEntry>("proto_responses", BsonAutoId.Int32);
                // Deleting by id first frees the key for reuse as the id of the insert below.
                collection.Delete(key);

                if (!string.IsNullOrWhiteSpace(cacheObj))
                {
                    TextCacheEntry ent = new TextCacheEntry
                    {
                        Key = key,
                        ExpireAt = expiryMinutes == 0 ? DateTime.MaxValue : DateTime.Now.AddMinutes(expiryMinutes),
                        Value = cacheObj
                    };

                    collection.Insert(key, ent);
                }
            }
        }

        public string Get(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<TextCacheEntry>("proto_responses", BsonAutoId.Int32);
                // The lookup is by id rather than by the Key field; the two match because Set uses
                // the key for both.
                TextCacheEntry ent = collection.FindById(key);

                if (ent == null)
                {
                    return null;
                }

                if (ent.ExpireAt < DateTime.Now)
                {
                    collection.Delete(key);
                    return null;
                }

                return ent.Value;
            }
        }

        public void ClearAll()
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                conn.DropCollection("proto_responses");
            }
        }

        public void Remove(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<TextCacheEntry>("proto_responses", BsonAutoId.Int32);
                // This deletes by the Key field; for entries written by Set it removes the same
                // document as a delete by id.
                collection.DeleteMany(x => x.Key == key);
            }
        }

        public void Set(string key, string relatedKey, string cacheObj, int expiryMinutes = 0)
        {
            // Text entries carry no related key, so this overload throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
