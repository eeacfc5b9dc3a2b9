/*
 * Generic cache contract keyed by string; expiryMinutes defaults to 0, and one Set overload also
 * takes a related key.
 */
namespace Core.Domain
{
    public interface ICacheManager<T>
    {
        void Set(string key, T cacheObj, int expiryMinutes=0);
        void Set(string key, string relatedKey, T cacheObj, int expiryMinutes=0);
        T Get(string key);
        void Remove(string key);
        void ClearAll();
    }
}
