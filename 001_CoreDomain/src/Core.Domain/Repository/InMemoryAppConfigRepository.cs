/*
 * Keeps key-value entries in a list held by this instance, so they last only as long as the
 * instance does. SaveUpdate inserts or updates by key, Get looks an entry up by key, and Delete
 * removes it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Domain.Models;

namespace Core.Domain.Repository
{
    public class InMemoryAppConfigRepository : IAppConfRepository
    {
        private readonly IList<KeyValEntity> _entities = new List<KeyValEntity>();

        public AppConfig Get()
        {
            return null;
        }

        public void Delete()
        {
        }

        public void SaveUpdate(AppConfig conf)
        {
        }

        public void SaveUpdate(KeyValEntity ent)
        {
            // Keys match exactly and case-sensitively. An existing entry gets the new value copied
            // into it, so the caller's object is not stored; otherwise the passed object itself is
            // added.
            var found = _entities.FirstOrDefault(x => x.Key == ent.Key);
            if (found != null)
            {
                found.Value = ent.Value;
                return;
            }

            _entities.Add(ent);
        }

        public KeyValEntity Get(string key)
        {
            // Returns the stored instance, so changing its Value changes the store; returns null
            // when the key is absent.
            return _entities.FirstOrDefault(x => x.Key == key);
        }

        public void Delete(string key)
        {
            var target = Get(key);
            // An absent key leaves the list unchanged.
            if (target != null)
            {
                _entities.Remove(target);
            }
        }
    }
}
