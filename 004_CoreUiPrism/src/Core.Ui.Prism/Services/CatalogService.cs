/*
 * Loads catalogs and playable media from the API and maps the JSON into domain objects. Catalogs
 * are cached per CatalogType and revalidated by ETag after the app configuration is refreshed.
 * Related and bundle lists are fetched anew each time. The /media call caches its result by
 * content id. The v3 play call parks results in _loadedMedia until CacheLoadedMedia copies them
 * into the media cache under a "v3_" key. Every failed response goes through EnsureSuccess, which
 * maps status codes and API error codes to the app's exceptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Exceptions;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Core.Domain.Models.Dto;
using Core.Domain.Services;

namespace Core.Ui.Prism.Services
{
    public class CatalogService : ICatalogService
    {
        private readonly HttpApiService _svcApi;
        private readonly IAppService _svcApp;
        private readonly ICacheManager<Catalog> _catalogCache;
        private readonly ICacheManager<MediaObject> _mediaCache;
        /// <summary>
        /// v3 results waiting to be cached, each with its absolute local expiry; entries leave only
        /// through CacheLoadedMedia or ClearCachedMedia.
        /// </summary>
        private readonly ConcurrentDictionary<string, (MediaObject media, DateTime expireAt)> _loadedMedia =
            new ConcurrentDictionary<string, (MediaObject media, DateTime expireAt)>();
        private readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
        private readonly Random _random = new Random();

        public CatalogService(HttpApiService svcApi, IAppService svcApp,
            ICacheManager<Catalog> catalogCache, ICacheManager<MediaObject> mediaCache)
        {
            _svcApi = svcApi;
            _svcApp = svcApp;
            _catalogCache = catalogCache;
            _mediaCache = mediaCache;
        }

        #region catalogs
        public async Task<Catalog> FetchCatalog(CatalogType catalog, ApiRequestParameters reqParams,
            bool onlyFromCache = false, bool onlyIfModified = false)
        {
            var cacheKey = $"catalog_{catalog}";
            var cached = _catalogCache.Get(cacheKey);
            // Returns whatever is cached, possibly null, without refreshing config or touching the
            // network.
            if (onlyFromCache)
            {
                return cached;
            }

            // The configuration refresh comes first, so a forced upgrade stops the call before the
            // catalog is requested.
            var appConf = await _svcApp.RefreshAppConfig(reqParams);
            if (appConf.ForceUpgrade)
            {
                throw new AppVersionNotSupportedException();
            }

            _svcApi.RequestParam(reqParams);
            // The path uses the lower-cased enum name; If-None-Match is sent only when
            // onlyIfModified is set and a cached ETag exists.
            var resp = await _svcApi.Get(
                appConf.GetAbsoluteApiUrl($"/catalog/{catalog.ToString().ToLowerInvariant()}"),
                onlyIfModified,
                cached?.ETag);
            // A 304 with nothing cached is not a success, so EnsureSuccess ends in
            // EnsureSuccessStatusCode and throws.
            if (resp.StatusCode == HttpStatusCode.NotModified && cached != null)
            {
                return cached;
            }
            await EnsureSuccess(resp);
            var fetched = await ReadCatalog(resp, catalog);
            _catalogCache.Set(cacheKey, fetched);
            return fetched;
        }

        public Task<Catalog> FetchRelatedContents(string contentId, ApiRequestParameters reqParams) =>
            FetchContentsOf("related", contentId, reqParams);

        public Task<Catalog> FetchBundleContents(string contentId, ApiRequestParameters reqParams) =>
            FetchContentsOf("bundle", contentId, reqParams);

        // The contents related to a content, or in its bundle: /catalog/{list}/{contentId}, never cached.
        private async Task<Catalog> FetchContentsOf(string list, string contentId, ApiRequestParameters reqParams)
        {
            // Uses the stored configuration as is, with no refresh or upgrade check, and escapes
            // the id for the URL path.
            _svcApi.RequestParam(reqParams);
            var resp = await _svcApi.Get(
                _svcApp.GetAppConfig().GetAbsoluteApiUrl($"/catalog/{list}/{Uri.EscapeDataString(contentId)}"));
            await EnsureSuccess(resp);
            return await ReadCatalog(resp, CatalogType.Other);
        }

        private async Task<Catalog> ReadCatalog(HttpResponseMessage resp, CatalogType catalog)
        {
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var contents = new List<Content>();
            var pages = new List<CatalogPage>();
            foreach (var section in json.RootElement.GetProperty("sections").EnumerateArray())
            {
                var items = section.GetProperty("items").EnumerateArray().ToArray();
                // Empty sections get no page, so page numbers count only non-empty sections.
                if (items.Length == 0)
                {
                    continue;
                }

                pages.Add(new CatalogPage
                {
                    Title = section.GetString("title"),
                    Ad = ToAdvert(section.TryGetProperty("ad", out var ad)
                        ? ad.Deserialize<AdvertDto>(_jsonOptions) : null)
                });
                foreach (var item in items)
                {
                    // Only mediaType "LiveRadio" yields LiveRadio; any other value gives a
                    // LiveStreamChannel.
                    Content content = item.GetString("mediaType") == "LiveRadio"
                        ? new LiveRadio() : new LiveStreamChannel();
                    content.ContentId = item.GetString("contentId");
                    // This is the 1-based number of the page just added. With sections A (2
                    // items), B (0) and C (1), A's items get Page 1 and C's item gets Page 2.
                    content.Page = pages.Count;
                    content.Title = item.GetString("title");
                    content.TagHighlight = item.GetString("tagHighlight");
                    content.ThumbUrl = item.GetString("thumbUrl");
                    contents.Add(content);
                }
            }

            return new Catalog(contents, catalog, resp.Headers.ETag?.ToString(), pages);
        }

        private Advert ToAdvert(AdvertDto dto)
        {
            if (dto == null)
            {
                // No ad block means no ad, with PlacementIndex -1.
                return new Advert { Type = AdType.NoAd, PlacementIndex = -1 };
            }

            // Shown only if Type parses, ignoring case, and the roll is below Probability.
            // Next(100) gives 0 to 99, so Probability 30 shows about 30% of the time, 0 never, and
            // 100 or more always. Each call rolls again.
            var shown = Enum.TryParse<AdType>(dto.Type, true, out var adType) && _random.Next(100) < dto.Probability;
            return new Advert
            {
                Type = shown ? adType : AdType.NoAd,
                Source = dto.Source,
                PublisherId = dto.PublisherId,
                PlacementId = dto.PlacementId,
                PlacementIndex = dto.PlacementIndex,
                Probability = dto.Probability
            };
        }
        #endregion catalogs

        #region media
        public async Task<MediaObject> GetMediaObject(string contentId, ApiRequestParameters reqParams,
            bool isForCast = false)
        {
            // Keyed by the bare content id; v3 results are stored under "v3_" plus the id.
            var media = _mediaCache.Get(contentId);
            if (media == null)
            {
                _svcApi.RequestParam(reqParams);
                var resp = await _svcApi.Get(
                    _svcApp.GetAppConfig().GetAbsoluteApiUrl($"/media/{Uri.EscapeDataString(contentId)}"));
                await EnsureSuccess(resp, contentId, isForCast);
                var stream = await resp.Content.ReadAsStreamAsync();
                var dto = await JsonSerializer.DeserializeAsync<MediaDto>(stream, _jsonOptions);
                // AdTag is set only for an ad whose Type is exactly "Vast", taking its
                // PlacementId.
                media = new MediaObject
                {
                    PlayerUserAgent = dto.PlayerUserAgent,
                    PlayerHttpRequestHeaders = dto.RequestHeaders,
                    MediaUrl = dto.MediaUrl,
                    CastMediaUrl = dto.CastMediaUrl,
                    CastSupported = dto.CastSupported,
                    MimeType = ToMimeType(dto.MimeType),
                    Monetize = dto.Monetize,
                    AdTag = dto.Ad?.Type == "Vast" ? dto.Ad.PlacementId : null
                };
                // ExpiryMins of zero or less means the result is not cached and is fetched again
                // next time.
                if (dto.ExpiryMins > 0)
                {
                    _mediaCache.Set(contentId, media, dto.ExpiryMins);
                }
            }

            // Runs on cached objects too, so a cast request for non-castable cached media still
            // throws.
            CheckCastSupport(media, isForCast);
            return media;
        }

        public async Task<(MediaObject mediaObject, bool monetize)> GetMediaObjectV3(string contentId,
            ApiRequestParameters reqParams, bool isForCast = false)
        {
            _svcApi.RequestParam(reqParams);
            // The path starts with '/', so it replaces any path ApiEndpoint has, keeping only its
            // scheme, host and port.
            var resp = await _svcApi.Get(
                new Uri(_svcApp.GetAppConfig().ApiEndpoint, $"/v3/play/{Uri.EscapeDataString(contentId)}").AbsoluteUri);
            await EnsureSuccess(resp, contentId, isForCast);
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            // Any response type other than play_media is rejected, using the server's message when
            // there is one.
            if (json.RootElement.GetString("type") != "play_media")
            {
                throw new ContentNotSupportedException(json.RootElement.GetString("message")
                    ?? $"Unsupported media response: {json.RootElement.GetString("type")}");
            }

            var dto = json.RootElement.Deserialize<PlayMediaResponseDto>(_jsonOptions);
            var media = new MediaObject
            {
                PlayerUserAgent = dto.PlayerUserAgent,
                PlayerHttpRequestHeaders = dto.RequestHeaders,
                MediaUrl = dto.MediaUrl,
                CastMediaUrl = dto.CastMediaUrl,
                CastSupported = dto.CastSupported,
                MimeType = ToMimeType(dto.MimeType),
                Monetize = dto.Monetize,
                AdTag = dto.AdTag,
                WebUrl = dto.WebUrl
            };
            // Exp is Unix seconds, stored as local time to match the DateTime.Now comparison in
            // CacheLoadedMedia; a newer result for the same id replaces a pending one.
            _loadedMedia[contentId] = (media, DateTimeOffset.FromUnixTimeSeconds(dto.Exp).LocalDateTime);
            CheckCastSupport(media, isForCast);
            return (media, dto.Monetize);
        }

        public async Task PreloadMediaObject(string contentId, ApiRequestParameters reqParams)
        {
            // CacheLoadedMedia flushes every pending entry, not only this content's.
            await GetMediaObjectV3(contentId, reqParams);
            CacheLoadedMedia();
        }

        public (MediaObject mediaObject, bool monetize) GetPreloadedMedia(string contentId)
        {
            // Sees a v3 result only after CacheLoadedMedia has copied it; a miss gives (null,
            // false).
            var media = _mediaCache.Get($"v3_{contentId}");
            return (media, media?.Monetize ?? false);
        }

        public void CacheLoadedMedia()
        {
            // Keys are snapshotted and each entry is taken with TryRemove, so one removed
            // meanwhile is skipped.
            foreach (var contentId in _loadedMedia.Keys.ToArray())
            {
                if (_loadedMedia.TryRemove(contentId, out var loaded))
                {
                    // Whole minutes left, truncated: 90 seconds gives 1, while 45 seconds gives 0
                    // and the entry is dropped, as are expired ones.
                    var minutesLeft = (int)(loaded.expireAt - DateTime.Now).TotalMinutes;
                    if (minutesLeft > 0)
                    {
                        _mediaCache.Set($"v3_{contentId}", loaded.media, minutesLeft);
                    }
                }
            }
        }

        public void ClearCachedMedia(string contentId)
        {
            if (contentId == null)
            {
                return;
            }

            // Clears the id from all three places: pending v3 results and both cache keys.
            _loadedMedia.TryRemove(contentId, out _);
            _mediaCache.Remove(contentId);
            _mediaCache.Remove($"v3_{contentId}");
        }

        private static MimeType ToMimeType(string mimeType)
        {
            // Compares each value's description exactly; an unmatched string gives
            // default(MimeType).
            return Enum.GetValues(typeof(MimeType)).Cast<MimeType>()
                .FirstOrDefault(x => x.GetDescription() == mimeType);
        }

        private static void CheckCastSupport(MediaObject media, bool isForCast)
        {
            if (isForCast && !media.CastSupported)
            {
                throw new ApiException("This content can not be played on a cast device.",
                    AppErrorCode.ContentNotSupported);
            }
        }
        #endregion media

        private static async Task EnsureSuccess(HttpResponseMessage resp, string contentId = null,
            bool isForCast = false)
        {
            // Order matters below. 401 wins over any code, upgrade comes next, then the premium
            // and not-supported codes, and 404 only last. So a 404 carrying premium_required
            // throws PremiumContentException.
            if (resp.IsSuccessStatusCode)
            {
                return;
            }

            string code = null;
            var message = resp.ReasonPhrase;
            try
            {
                // The error body is optional: non-JSON leaves code null and the message as the
                // reason phrase.
                using var json = JsonDocument.Parse(await resp.Content.ReadAsStringAsync());
                code = json.RootElement.GetString("code");
                message = json.RootElement.GetString("message") ?? message;
            }
            catch (JsonException)
            {
            }

            if (resp.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedApiException(message);
            }
            if (resp.StatusCode == HttpStatusCode.UpgradeRequired || code == "upgrade_required")
            {
                throw new AppVersionNotSupportedException();
            }
            switch (code)
            {
                case "premium_required":
                    throw new PremiumContentException(message) { ContentId = contentId, IsCasting = isForCast };
                case "content_not_supported":
                    throw new ContentNotSupportedException(message);
            }
            if (resp.StatusCode == HttpStatusCode.NotFound)
            {
                // Catalog calls pass no contentId and get ResourceNotFound; media calls get
                // StreamNotFound.
                throw new ApiException(message,
                    contentId == null ? AppErrorCode.ResourceNotFound : AppErrorCode.StreamNotFound);
            }
            resp.EnsureSuccessStatusCode();
        }
    }
}
