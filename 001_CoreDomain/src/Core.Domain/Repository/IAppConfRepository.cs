/*
 * Storage contract for the whole AppConfig and for single key-value entries addressed by key.
 */
using Core.Domain.Models;

namespace Core.Domain.Repository
{
    public interface IAppConfRepository
    {
        AppConfig Get();
        void Delete();
        void SaveUpdate(AppConfig conf);
        void SaveUpdate(KeyValEntity ent);
        KeyValEntity Get(string key);
        void Delete(string key);
    }
}
