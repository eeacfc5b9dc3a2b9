/*
 * Generic keyed storage: find, delete and upsert any type by string id, and mark a BaseEntity
 * stale.
 */
using Core.Ui.Prism.Business.CacheManager;
using Core.Ui.Prism.Business.Dto;

namespace Core.Ui.Prism.Business.Data
{
    public interface IRepository
    {
        T Find<T>(string id);

        void Delete<T>(string id);

        void Upsert<T>(string id, T val);

        void MakeStale<T>(string id) where T : BaseEntity;
    }
}
