/*
 * Stores one AppConfig and a set of key/value entities in a LiteDB file, opening a connection per
 * call. The config lives in the collection appconfig. SaveUpdate deletes the current config record
 * and inserts the new one under a fresh GUID id, and Get returns the first record the scan finds.
 * KeyValEntity records live in keyval and are matched by their Key.
 */
using System;
using System.Linq;
using Core.Domain.Models;
using Core.Domain.Repository;
using LiteDB;

namespace Core.Ui.Prism.Business
{
    public class LiteDbAppConfRepository : IAppConfRepository
    {
        private readonly string _dbPath;

        public LiteDbAppConfRepository(string dbPath)
        {
            _dbPath = dbPath;
        }

        public AppConfig Get()
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<AppConfig>("appconfig", BsonAutoId.Int32);
                return collection.FindAll().FirstOrDefault();
            }
        }

        /// <summary>
        /// Finds the current config and removes every record with the same ApiEndpoint; with no
        /// config stored it does nothing.
        /// </summary>
        public void Delete()
        {
            var ent = Get();

            if (ent != null)
            {
                using (var conn = new LiteDatabase(_dbPath))
                {
                    var collection = conn.GetCollection<AppConfig>("appconfig", BsonAutoId.Int32);
                    collection.DeleteMany(x => x.ApiEndpoint == ent.ApiEndpoint);
                }
            }
        }

        public void SaveUpdate(AppConfig conf)
        {
            // Clearing first is what keeps appconfig to one record, because each insert below uses
            // a new random id.
            Delete();

            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<AppConfig>("appconfig", BsonAutoId.Int32);
                
                collection.Insert(Guid.NewGuid().ToString("N"), conf);
            }
        }

        public void SaveUpdate(KeyValEntity ent)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<KeyValEntity>("keyval", BsonAutoId.Int32);

                // Upsert by Key replaces an entity that has the same key instead of adding a
                // second one.
                collection.Upsert(ent.Key, ent);
            }
        }

        public KeyValEntity Get(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<KeyValEntity>("keyval", BsonAutoId.Int32);

                // Matches on the Key field and returns null when the key is absent.
                return collection.FindOne(x => x.Key == key);
            }
        }

        public void Delete(string key)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var collection = conn.GetCollection<KeyValEntity>("keyval", BsonAutoId.Int32);

                collection.DeleteMany(x => x.Key == key);
            }
        }
    }
}
