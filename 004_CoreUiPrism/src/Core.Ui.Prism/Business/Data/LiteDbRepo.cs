/*
 * Implements the repository on a LiteDB file, opening a new connection per call and using the
 * default collection for each type T, keyed by the given string id.
 */
using Core.Ui.Prism.Business.CacheManager;
using Core.Ui.Prism.Business.Dto;
using LiteDB;

namespace Core.Ui.Prism.Business.Data
{
    public class LiteDbRepo : IRepository
    {
        private readonly string _dbPath;

        public LiteDbRepo(string dbPath)
        {
            _dbPath = dbPath;
        }

        public T Find<T>(string id)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                return conn.GetCollection<T>().FindById(id);
            }
        }

        public void Delete<T>(string id)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                conn.GetCollection<T>().Delete(id);
            }
        }

        public void Upsert<T>(string id, T val)
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                // Upsert inserts or replaces the document with this id, so repeated saves keep a
                // single record per id.
                conn.GetCollection<T>().Upsert(id, val);
            }
        }

        /// <summary>
        /// Loads the entity, sets IsStale and writes it back under the same id; if the id is
        /// missing it does nothing, so no record is created.
        /// </summary>
        public void MakeStale<T>(string id) where T : BaseEntity
        {
            using (var conn = new LiteDatabase(_dbPath))
            {
                var col = conn.GetCollection<T>();
                var ent = col.FindById(id);

                if (ent != null)
                {
                    ent.IsStale = true;
                    col.Update(id, ent);
                }
            }
        }
    }
}
