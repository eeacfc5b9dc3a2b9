/*
 * Contract for fetching catalogs, related and bundle contents, and for resolving a content id into
 * playable media. GetMediaObjectV3 also returns a monetize flag. PreloadMediaObject is awaited,
 * while GetPreloadedMedia is synchronous and returns the same media-and-monetize pair.
 */
using System.Threading.Tasks;
using Core.Domain.Models;

namespace Core.Domain
{
    public interface ICatalogService
    {
        /// <summary>
        /// onlyFromCache and onlyIfModified both default to false.
        /// </summary>
        Task<Catalog> FetchCatalog(CatalogType catalog, 
            ApiRequestParameters reqParams, 
            bool onlyFromCache = false, 
            bool onlyIfModified = false);
        Task<Catalog> FetchRelatedContents(string contentId, ApiRequestParameters reqParams);
        Task<Catalog> FetchBundleContents(string contentId, ApiRequestParameters reqParams);
        /// <summary>
        /// isForCast defaults to false in both overloads.
        /// </summary>
        Task<MediaObject> GetMediaObject(string contentId, ApiRequestParameters reqParams, bool isForCast=false);
        Task<(MediaObject mediaObject, bool monetize)> GetMediaObjectV3(string contentId, ApiRequestParameters reqParams, bool isForCast = false);
        Task PreloadMediaObject(string contentId, ApiRequestParameters reqParams);
        (MediaObject mediaObject, bool monetize) GetPreloadedMedia(string contentId);
        void CacheLoadedMedia();
        void ClearCachedMedia(string contentId);
    }
}
