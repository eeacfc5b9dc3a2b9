/*
 * Fetches catalog rows, title details, the user's list, ratings, app configuration and the user
 * profile from an HTTP API, and maps the JSON replies into CatalogItem collections and DTOs. Every
 * request goes through the shared HttpApiService, and each call site first hands it the caller's
 * ApiRequestParameters through RequestParam before issuing Get, Post or Delete. Several list
 * methods keep a short-lived copy of their result in the repository under a string key and return
 * it while it is fresh. Otherwise they revalidate with the stored ETag, so a NotModified reply can
 * reuse the cached items. Mutating calls on the user's list mark the cached list stale instead of
 * removing it, and the latest and oldest rows first consult the app configuration and refuse to
 * run when it demands an upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Exceptions;
using Core.Domain.Models;
using Core.Domain.Services;
using Core.Ui.Prism.Business.CacheManager;
using Core.Ui.Prism.Business.Data;
using Core.Ui.Prism.Business.Dto;
using Core.Ui.Prism.Localization;

namespace Core.Ui.Prism.Business
{
    public class TmdbService : ITmdbService
    {
        private readonly IAppService _svcApp;
        private readonly HttpApiService _svcApi;
        /// <summary>
        /// Serves as the cache store: entries are read with Find and overwritten with Upsert under
        /// keys such as latest_movies_{page}, mylist, featuredlist-{listName} and app_config, so
        /// any two methods using the same key would overwrite each other's entry.
        /// </summary>
        private readonly IRepository _repo;
        /// <summary>
        /// Supplies localized row titles and error messages; the culture used in request URLs comes
        /// from the separate localRes constructor argument instead.
        /// </summary>
        private readonly ILocalizedResource _res;
        private const string IdentityBase = "https://account.streamhub.example";
        /// <summary>
        /// Culture name read once in the constructor and appended as the language query parameter
        /// on every catalog and list request; the configuration and profile requests do not carry
        /// it.
        /// </summary>
        private readonly string _lan;
        private readonly string ApiBase = "https://api.streamhub.example";
        /// <summary>
        /// Freshness window for list entries: an entry written at time t is served from cache only
        /// while ExpireAt &gt; DateTime.Now, i.e. until t plus 2 minutes. App configuration uses
        /// its own 15-minute window instead.
        /// </summary>
        private readonly int _cacheDurationMinutes = 2;

        /// <summary>
        /// Two ILocalizedResource arguments are taken: localRes is used only to read the current
        /// culture, while res is kept for string lookups; callers may pass the same instance for
        /// both.
        /// </summary>
        public TmdbService(
            IAppService svcApp, ILocalizedResource localRes, IRepository repo,
            ILocalizedResource res, HttpApiService svcApi)
        {
            _svcApp = svcApp;
            _repo=repo;
            _res=res;
            (_lan, _) = localRes.GetCurrentCulture();
            _svcApi = svcApi;
        }
        #region vods
        /// <summary>
        /// Calls the catch-up endpoint for the given channel on every call, with no caching and no
        /// app-version check, and maps each element of results to a CatalogItem.
        /// </summary>
        public async Task<ContentCollection> GetCatchupTvShows(string liveChannelId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi
              .Get($"{ApiBase}/v3/live/tv/{liveChannelId}/catchup?language={_lan}");
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetProperty("id").GetString(),
                    Title = item.GetString("originalName"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", "w300"),
                    ReleaseDate = item.GetProperty("firstAirDate").GetDateTime(),
                    ContentCategory = item.GetString("type") == "Video"
                    ? ContentMediaType.Video : ContentMediaType.TvSeries
                });
            }
            // The row title is looked up by the literal key "CatchupTv" rather than through a
            // StringKeys constant.
            return new ContentCollection(items)
            {
                Title = _res.GetString("CatchupTv"),
            };
        }


        #region latest
        /// <summary>
        /// Builds one new-arrivals row by merging a page of TV shows and a page of movies, each
        /// requested with maxResults=10, ordered by PublishDate newest first. The TV half and the
        /// movie half are cached under separate keys, so each can be revalidated or replaced on its
        /// own.
        /// </summary>
        public async Task<ContentCollection> GetLatestPublished(
            ApiRequestParameters reqParams, int page = 1, string posterSize = null,
            string backdropSize = null)
        {
            // Runs before any cache lookup, so a forced upgrade throws
            // AppVersionNotSupportedException even when cached rows exist.
            await CheckAppVersion(reqParams);
            var cachedTvsKey = $"latest_published_tv_shows_{page}";
            var cachedMoviesKey = $"latest_published_movies_{page}";
            var title = _res.GetString(StringKeys.NewArrivals);
            var cachedTvs = _repo.Find<ContentCollectionEntity>(cachedTvsKey);
            var cachedMovies = _repo.Find<ContentCollectionEntity>(cachedMoviesKey);

            // The cache shortcut needs both halves present, not stale and unexpired. If either
            // check fails, both requests below are sent, though the still-fresh half may come back
            // NotModified and be reused.
            if (cachedTvs != null && !cachedTvs.IsStale
              && cachedTvs.ExpireAt > DateTime.Now && cachedMovies != null
              && !cachedMovies.IsStale && cachedMovies.ExpireAt > DateTime.Now)
            {
                // Cached halves are merged and re-sorted exactly as a fresh result would be, so
                // the order depends only on PublishDate; for example, a movie published later than
                // every show lands first.
                return new ContentCollection(cachedTvs.Items
                  .Concat(cachedMovies.Items)
                  .OrderByDescending(x => x.PublishDate)
                  .ToArray())
                {
                    Title = title,
                };
            }
            // The two requests run one after the other, not concurrently; each passes its cached
            // ETag, or null when nothing is cached, so the server can answer NotModified.
            _svcApi.RequestParam(reqParams);
            using var tvResp = await _svcApi.Get(
                $"{ApiBase}/v3/discover/tv?language={_lan}&sortBy=PublishDate_Desc&maxResults=10&page={page}",
                true,
                cachedTvs?.ETag);

            // RequestParam is repeated before the movie request, following the pattern of calling
            // it before every request.
            _svcApi.RequestParam(reqParams);
            using var movieResp = await _svcApi.Get(
                $"{ApiBase}/v3/discover/movie?language={_lan}&sortBy=PublishDate_Desc&maxResults=10&page={page}",
                true,
                cachedMovies?.ETag);

            var tvItems = new List<CatalogItem>();
            // NotModified only counts when a cached entry exists. A NotModified reply with nothing
            // cached, or any status other than OK, leaves tvItems empty instead of throwing, so
            // the merged row can hold movies only.
            if (tvResp.StatusCode == System.Net.HttpStatusCode.NotModified && cachedTvs != null)
            {
                tvItems.AddRange(cachedTvs.Items);
            }
            else if (tvResp.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The ETag is taken from the headers so it can be stored with the new entry; a
                // reply without one stores null, and the next request then passes null.
                var tvETag = tvResp.Headers.ETag?.ToString();
                var stream = await tvResp.Content.ReadAsStreamAsync();
                using var json = await JsonDocument.ParseAsync(stream);
                var tmdbItems = new List<CatalogItem>();
                foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
                {
                    tmdbItems.Add(new CatalogItem
                    {
                        ContentId = item.GetProperty("id").GetString(),
                        Title = item.GetString("originalName"),
                        Overview = item.GetString("overview"),
                        ThumbUrl = item.GetImagePath("posterPath", posterSize ?? "w185"),
                        BackdropUrl = item.GetImagePath("backdropPath",
                          backdropSize ?? "w300"),
                        ReleaseDate = item.GetProperty("firstAirDate").GetDateTime(),
                        PublishDate = item.GetProperty("publishDate").GetDateTime(),
                        ContentCategory = item.GetString("type") == "Video"
                          ? ContentMediaType.Video : ContentMediaType.TvSeries
                    });
                }
                // Replaces the old entry under the same key with the new ETag and a 2-minute
                // expiry. No Title is stored because this method takes the title from the
                // resources on every call.
                _repo.Upsert(cachedTvsKey, new ContentCollectionEntity
                {
                    ETag = tvETag,
                    Items = tmdbItems,
                    IsStale = false,
                    ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
                });
                tvItems.AddRange(tmdbItems);
            }
            // The movie half follows the same three-way rule as the TV half: reuse the cache on
            // NotModified, parse and store on OK, and otherwise contribute nothing.
            var movieItems = new List<CatalogItem>();
            if (movieResp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cachedMovies != null)
            {
                movieItems.AddRange(cachedMovies.Items);
            }
            else if (movieResp.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var movieETag = movieResp.Headers.ETag?.ToString();
                var stream = await movieResp.Content.ReadAsStreamAsync();
                using var json = await JsonDocument.ParseAsync(stream);
                var tmdbItems = new List<CatalogItem>();
                foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
                {
                    tmdbItems.Add(new CatalogItem
                    {
                        ContentId = item.GetString("id"),
                        Title = item.GetString("originalTitle"),
                        Overview = item.GetString("overview"),
                        ThumbUrl = item.GetImagePath("posterPath", posterSize ?? "w185"),
                        BackdropUrl = item.GetImagePath("backdropPath",
                          backdropSize ?? "w300"),
                        ReleaseDate = item.GetProperty("releaseDate").GetDateTime(),
                        PublishDate = item.GetProperty("publishDate").GetDateTime(),
                        ContentCategory = ContentMediaType.Movie
                    });
                }
                _repo.Upsert(cachedMoviesKey, new ContentCollectionEntity
                {
                    ETag = movieETag,
                    Items = tmdbItems,
                    IsStale = false,
                    ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
                });
                movieItems.AddRange(tmdbItems);
            }
            // OrderByDescending is a stable sort, so items with equal PublishDate keep their
            // relative order, with TV shows before movies.
            var items = tvItems.Concat(movieItems)
              .OrderByDescending(x => x.PublishDate)
              .ToArray();
            return new ContentCollection(items)
            {
                Title = title
            };
        }

        /// <summary>
        /// Returns one page of TV shows sorted by first air date, newest first, cached for 2
        /// minutes under latest_tv_shows_{page} so that each page has its own entry.
        /// </summary>
        public async Task<ContentCollection> GetLatestTvShows(
            ApiRequestParameters reqParams, int page = 1, string posterSize = null,
            string backdropSize = null)
        {
            await CheckAppVersion(reqParams);
            var cachedTvsKey = $"latest_tv_shows_{page}";
            var title = _res.GetString(StringKeys.LatestTvShows);
            var cachedTvs = _repo.Find<ContentCollectionEntity>(cachedTvsKey);

            // A fresh hit is returned with the title from the current resources, not the Title
            // stored in the entry.
            if (cachedTvs != null && !cachedTvs.IsStale
              && cachedTvs.ExpireAt > DateTime.Now)
            {
                return new ContentCollection(cachedTvs.Items)
                {
                    Title = title
                };
            }
            _svcApi.RequestParam(reqParams);
            using var tvResp = await _svcApi.Get(
                $"{ApiBase}/v3/discover/tv?language={_lan}&sortBy=FirstAirDate_Desc&page={page}",
                true,
                cachedTvs?.ETag);
            // After expiry, the cached ETag lets the server confirm the page is unchanged, and the
            // cached items are returned without rewriting the entry. ExpireAt therefore stays in
            // the past, and the next call revalidates again.
            if (tvResp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cachedTvs != null)
            {
                return new ContentCollection(cachedTvs.Items)
                {
                    Title = title
                };
            }
            // Any other non-success status throws HttpRequestException here, including NotModified
            // when nothing was cached; unlike GetLatestPublished, a failed request does not become
            // an empty row.
            tvResp.EnsureSuccessStatusCode();
            var tvETag = tvResp.Headers.ETag?.ToString();
            var stream = await tvResp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetProperty("id").GetString(),
                    Title = item.GetString("originalName"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", posterSize ?? "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", backdropSize ?? "w300"),
                    ReleaseDate = item.GetProperty("firstAirDate").GetDateTime(),
                    ContentCategory = item.GetString("type") == "Video"
                      ? ContentMediaType.Video : ContentMediaType.TvSeries
                });
            }
            // The collection is built before caching so the stored Title and Items come from the
            // same object that is returned.
            var outCol = new ContentCollection(items)
            {
                Title = title
            };
            // Writing the entry restarts the 2-minute window from now and resets IsStale to false.
            _repo.Upsert(cachedTvsKey, new ContentCollectionEntity
            {
                ETag = tvETag,
                Title = outCol.Title,
                Items = outCol.ToList(),
                IsStale = false,
                ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
            });
            return outCol;
        }

        /// <summary>
        /// Same caching and revalidation flow as GetLatestTvShows, for movies sorted by release
        /// date descending under latest_movies_{page}. Every item gets ContentCategory Movie, and
        /// no PublishDate is set.
        /// </summary>
        public async Task<ContentCollection> GetLatestMovies(
            ApiRequestParameters reqParams, int page = 1, string posterSize = null,
            string backdropSize = null)
        {
            await CheckAppVersion(reqParams);
            var cachedMoviesKey = $"latest_movies_{page}";
            var title = _res.GetString(StringKeys.LatestMovies);
            var cachedMovies = _repo.Find<ContentCollectionEntity>(cachedMoviesKey);

            if (cachedMovies != null && !cachedMovies.IsStale
              && cachedMovies.ExpireAt > DateTime.Now)
            {
                return new ContentCollection(cachedMovies.Items)
                {
                    Title = title
                };
            }
            _svcApi.RequestParam(reqParams);
            using var movieResp = await _svcApi.Get(
                $"{ApiBase}/v3/discover/movie?language={_lan}&sortBy=ReleaseDate_Desc&page={page}",
                true,
                cachedMovies?.ETag);
            if (movieResp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cachedMovies != null)
            {
                return new ContentCollection(cachedMovies.Items)
                {
                    Title = title
                };
            }
            // Reached only on a fresh fetch; any non-2xx status other than a usable NotModified
            // throws HttpRequestException.
            movieResp.EnsureSuccessStatusCode();
            var movieETag = movieResp.Headers.ETag?.ToString();
            var stream = await movieResp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetString("id"),
                    Title = item.GetString("originalTitle"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", posterSize ?? "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", backdropSize ?? "w300"),
                    ReleaseDate = item.GetProperty("releaseDate").GetDateTime(),
                    ContentCategory = ContentMediaType.Movie
                });
            }
            var outCol = new ContentCollection(items)
            {
                Title = title
            };
            // Stores the new ETag so that the first request after the 2-minute window can be
            // answered NotModified.
            _repo.Upsert(cachedMoviesKey, new ContentCollectionEntity
            {
                ETag = movieETag,
                Title = outCol.Title,
                Items = outCol.ToList(),
                IsStale = false,
                ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
            });
            return outCol;
        }

        /// <summary>
        /// Lists TV shows with the oldest first air date first, cached per page under
        /// oldest_tv_shows_{page} for 2 minutes.
        /// </summary>
        public async Task<ContentCollection> GetOldestTvShows(
            ApiRequestParameters reqParams, int page = 1, string posterSize = null,
            string backdropSize = null)
        {
            // The version check comes before the cache lookup, so a cached page is not returned
            // while an upgrade is forced.
            await CheckAppVersion(reqParams);
            var cachedTvsKey = $"oldest_tv_shows_{page}";
            var title = _res.GetString(StringKeys.OldIsGold);
            var cachedTvs = _repo.Find<ContentCollectionEntity>(cachedTvsKey);

            if (cachedTvs != null && !cachedTvs.IsStale
              && cachedTvs.ExpireAt > DateTime.Now)
            {
                return new ContentCollection(cachedTvs.Items)
                {
                    Title = title
                };
            }

            // On a cache miss, the configuration is consulted a second time through
            // IAppService.RefreshAppConfig. ForceUpgrade is checked again on that result before
            // the request is sent.
            var appConf = await _svcApp.RefreshAppConfig(reqParams);
            if (appConf.ForceUpgrade)
            {
                throw new AppVersionNotSupportedException();
            }

            _svcApi.RequestParam(reqParams);
            using var tvResp = await _svcApi.Get(
                $"{ApiBase}/v3/discover/tv?language={_lan}&sortBy=FirstAirDate_Asc&page={page}",
                true,
                cachedTvs?.ETag);
            if (tvResp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cachedTvs != null)
            {
                return new ContentCollection(cachedTvs.Items)
                {
                    Title = title
                };
            }
            // Non-success statuses throw here, as in GetLatestTvShows; only OK replies are parsed
            // and cached.
            tvResp.EnsureSuccessStatusCode();
            var tvETag = tvResp.Headers.ETag?.ToString();
            var stream = await tvResp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetProperty("id").GetString(),
                    Title = item.GetString("originalName"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", posterSize ?? "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", backdropSize ?? "w300"),
                    ReleaseDate = item.GetProperty("firstAirDate").GetDateTime(),
                    ContentCategory = item.GetString("type") == "Video"
                      ? ContentMediaType.Video : ContentMediaType.TvSeries
                });
            }

            var outCol = new ContentCollection(items)
            {
                Title = title
            };
            _repo.Upsert(cachedTvsKey, new ContentCollectionEntity
            {
                ETag = tvETag,
                Title = outCol.Title,
                Items = outCol.ToList(),
                IsStale = false,
                ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
            });
            return outCol;
        }
        #endregion latest

        #region details
        /// <summary>
        /// Loads the show record and its credits concurrently and combines them into one
        /// VodItemDetail; nothing is cached.
        /// </summary>
        public async Task<VodItemDetail> GetTvShowDetail(
            string showId, ApiRequestParameters reqParams)
        {
            // RequestParam is called once, before both Get calls start, so both requests share the
            // parameters set here.
            _svcApi.RequestParam(reqParams);
            var respShow = _svcApi.Get($"{ApiBase}/v3/tv/{showId}?language={_lan}");
            var respCast = _svcApi.Get(
                $"{ApiBase}/v3/tv/{showId}/credits?language={_lan}");

            // WhenAll waits for both replies before any parsing, so a faulted credits request
            // makes the whole call throw even after the show data has arrived.
            await Task.WhenAll(respShow, respCast);

            // Both tasks have already completed at this point, so the inner await only unwraps the
            // response.
            using var stream = await (await respShow).Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);

            var infoOut = new VodItemDetail
            {
                ContentId = json.RootElement.GetString("contentId"),
                Overview = json.RootElement.GetString("overview"),
                FirstAirDate = json.RootElement.GetProperty("firstAirDate").GetDateTime()
            };
            // noOfSeasons, runtime and createdBy are optional in the reply, and the matching
            // properties keep their defaults when they are absent. A missing firstAirDate above,
            // by contrast, makes GetProperty throw KeyNotFoundException.
            if (json.RootElement.TryGetProperty("noOfSeasons", out var noOfSeasons))
            {
                infoOut.NoOfSeasons = noOfSeasons.GetInt32();
            }
            if (json.RootElement.TryGetProperty("runtime", out var runtime))
            {
                infoOut.Runtime = runtime.GetInt32();
            }
            if (json.RootElement.TryGetProperty("createdBy", out var creators))
            {
                // Creator names are joined with a bare comma, so two creators give "A,B", unlike
                // the ", " separator used for cast and directors.
                infoOut.Creator = string.Join(",",
                  creators.EnumerateArray().Select(x => x.GetString("name")));
            }

            using var streamCast = await (await respCast)
              .Content.ReadAsStreamAsync();
            using var jsonCast = await JsonDocument.ParseAsync(streamCast);
            // Takes the first three cast entries in reply order. Fewer entries are all listed, and
            // an empty cast array gives an empty string.
            infoOut.Starring = string.Join(", ", jsonCast.RootElement.GetProperty("cast")
                .EnumerateArray().Take(3).Select(x => x.GetString("name")));
            // Includes every crew entry whose job is exactly "Director", so co-directors give "A,
            // B" and a crew with no director gives an empty string.
            infoOut.Director = string.Join(", ", jsonCast.RootElement.GetProperty("crew")
                .EnumerateArray().Where(x => x.GetString("job") == "Director")
                .Select(x => x.GetString("name")));
            return infoOut;
        }
        /// <summary>
        /// Same two-request pattern as GetTvShowDetail, for a movie. Here releaseDate and runtime
        /// are both required, and GetProperty throws KeyNotFoundException if either is missing.
        /// </summary>
        public async Task<VodItemDetail> GetMovieDetail(
            string movieId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            // Both Get calls start here without being awaited, so the requests run concurrently;
            // tasks[0] holds the movie record and tasks[1] the credits.
            var tasks = new[]
            {
                _svcApi.Get($"{ApiBase}/v3/movie/{movieId}?language={_lan}"),
                _svcApi.Get($"{ApiBase}/v3/movie/{movieId}/credits?language={_lan}")
            };
            await Task.WhenAll(tasks);

            using var stream = await (await tasks[0])
              .Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var infoOut = new VodItemDetail
            {
                ContentId = json.RootElement.GetString("contentId"),
                Overview = json.RootElement.GetString("overview"),
                ReleaseDate = json.RootElement.GetProperty("releaseDate").GetDateTime(),
                Runtime = json.RootElement.GetProperty("runtime").GetInt32()
            };

            using var streamCast = await (await tasks[1])
              .Content.ReadAsStreamAsync();
            using var jsonCast = await JsonDocument.ParseAsync(streamCast);
            infoOut.Starring = string.Join(", ", jsonCast.RootElement.GetProperty("cast")
                .EnumerateArray().Take(3).Select(x => x.GetString("name")));
            infoOut.Director = string.Join(", ", jsonCast.RootElement.GetProperty("crew")
                .EnumerateArray().Where(x => x.GetString("job") == "Director")
                .Select(x => x.GetString("name")));

            return infoOut;
        }

        /// <summary>
        /// Returns every episode of one season, read from the episodes array rather than results,
        /// with the still image as backdrop and no thumbnail; nothing is cached.
        /// </summary>
        public async Task<ContentCollection> GetTvShowEpisodes(
            string showId, int seasonNo, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi.Get(
                $"{ApiBase}/v3/tv/{showId}/season/{seasonNo}?language={_lan}");
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("episodes").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetString("contentId"),
                    Title = item.GetString("name"),
                    Overview = item.GetString("overview"),
                    BackdropUrl = item.GetImagePath("stillPath", "w185"),
                    ReleaseDate = item.GetProperty("airDate").GetDateTime(),
                    ContentCategory = ContentMediaType.Video,
                    Runtime = item.GetProperty("runtime").GetInt32()
                });
            }
            // The title comes from the static AppResources rather than from _res.
            return new ContentCollection(items)
            {
                Title = AppResources.Episodes
            };
        }

        /// <summary>
        /// Returns similar shows for a given show, uncached, mapped the same way as the catch-up
        /// list.
        /// </summary>
        public async Task<ContentCollection> GetRelatedTvShows(
            string showId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi.Get(
                $"{ApiBase}/v3/tv/{showId}/similar?language={_lan}");
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetProperty("id").GetString(),
                    Title = item.GetString("originalName"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", "w300"),
                    ReleaseDate = item.GetProperty("firstAirDate").GetDateTime(),
                    ContentCategory = item.GetString("type") == "Video"
                      ? ContentMediaType.Video : ContentMediaType.TvSeries
                });
            }
            return new ContentCollection(items)
            {
                Title = AppResources.MoreLikeThis
            };
        }

        /// <summary>
        /// Returns similar movies for a given movie, uncached; each item is categorized as Movie.
        /// </summary>
        public async Task<ContentCollection> GetRelatedMovies(
            string movieId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi.Get(
                $"{ApiBase}/v3/movie/{movieId}/similar?language={_lan}");
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                items.Add(new CatalogItem
                {
                    ContentId = item.GetString("id"),
                    Title = item.GetString("originalTitle"),
                    Overview = item.GetString("overview"),
                    ThumbUrl = item.GetImagePath("posterPath", "w185"),
                    BackdropUrl = item.GetImagePath("backdropPath", "w300"),
                    ReleaseDate = item.GetProperty("releaseDate").GetDateTime(),
                    ContentCategory = ContentMediaType.Movie
                });
            }
            return new ContentCollection(items)
            {
                Title = AppResources.MoreLikeThis
            };
        }
        #endregion details

        #region mylist
        /// <summary>
        /// Returns the signed-in user's list, cached under the single key mylist with a 2-minute
        /// window; unlike the latest rows, it performs no app-version check.
        /// </summary>
        public async Task<ContentCollection> GetMyList(ApiRequestParameters reqParams)
        {
            var cacheCol = _repo.Find<ContentCollectionEntity>("mylist");
            // The fast path is skipped when AddToMyList or RemoveFromMyList has set IsStale, which
            // forces a round trip even inside the 2-minute window.
            if (cacheCol != null && !cacheCol.IsStale
              && cacheCol.ExpireAt > DateTime.Now)
            {
                return new ContentCollection(cacheCol.Items) { Title = cacheCol.Title };
            }

            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi
              .Get($"{ApiBase}/v3/list/mylist?language={_lan}",
              true,
              cacheCol?.ETag);
            // A NotModified reply returns the cached items but neither clears IsStale nor moves
            // ExpireAt. Each later call therefore keeps revalidating until an OK reply rewrites
            // the entry.
            if (resp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cacheCol != null)
            {
                return new ContentCollection(cacheCol.Items) { Title = cacheCol.Title };
            }
            // A 401 becomes UnauthorizedApiException and a 404 becomes ApiException with
            // ResourceNotFound, both with localized messages. These checks run before
            // EnsureSuccessStatusCode, so callers get these types rather than
            // HttpRequestException.
            if (resp.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedApiException(
                    _res.GetString("FeatureRequiresSignin"));
            }
            if (resp.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                throw new ApiException(
                    _res.GetString("LooksLikeYouHaventAddedAnyItemYet"),
                    AppErrorCode.ResourceNotFound);
            }
            resp.EnsureSuccessStatusCode();
            var cacheETag = resp.Headers.ETag?.ToString();
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                // These defaults apply to any mediaType other than Live, Tv or Movie: such an item
                // is still added, with an empty title and thumbnail and category LiveVideo.
                var thumb = "";
                var title = "";
                var cat = ContentMediaType.LiveVideo;
                var mediaType = item.GetString("mediaType");
                // Live entries use name and a logo image, TV entries use originalName and a
                // poster, and movie entries use originalTitle and a poster; the backdrop below is
                // read the same way for all of them.
                if (mediaType == "Live")
                {
                    title = item.GetString("name");
                    thumb = item.GetImagePath("logoPath", "w154");
                }
                else if (mediaType == "Tv")
                {
                    title = item.GetString("originalName");
                    thumb = item.GetImagePath("posterPath", "w185");
                    cat = item.GetString("type") == "Video"
                      ? ContentMediaType.Video : ContentMediaType.TvSeries;
                }
                else if (mediaType == "Movie")
                {
                    title = item.GetString("originalTitle");
                    thumb = item.GetImagePath("posterPath", "w185");
                    cat = ContentMediaType.Movie;
                }

                items.Add(new CatalogItem
                {
                    ContentId = item.GetString("id"),
                    Title = title,
                    ThumbUrl = thumb,
                    BackdropUrl = item.GetImagePath("backdropPath", "w300"),
                    ContentCategory = cat
                });
            }
            // The collection title is taken from the reply's name field and stored with the entry,
            // so cache hits reuse whatever name the server last gave the list.
            var outCol = new ContentCollection(items)
            {
                Title = json.RootElement.GetString("name"),
            };
            _repo.Upsert("mylist", new ContentCollectionEntity
            {
                ETag = cacheETag,
                Title = outCol.Title,
                Items = outCol.ToList(),
                IsStale = false,
                ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
            });
            return outCol;
        }
        /// <summary>
        /// Looks up one item by ContentId in the result of GetMyList, so it shares that method's
        /// cache and exceptions. It returns the default value when nothing matches, and the first
        /// match if an id appears twice.
        /// </summary>
        public async Task<CatalogItem> GetMyListItem(
            string contentId, ApiRequestParameters reqParams)
        {
            var rsp = await GetMyList(reqParams);
            return rsp.FirstOrDefault(x => x.ContentId == contentId);
        }

        /// <summary>
        /// Posts one item to the user's list and, only after a success status, marks the cached
        /// list stale.
        /// </summary>
        public async Task AddToMyList(
            string mediaType, string contentId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            // With default serializer options, the anonymous property names are written as they
            // stand, giving {"items":[{"mediaType":...,"contentId":...}]}.
            var body = JsonSerializer.Serialize(new{
                items = new []{ new { mediaType, contentId } }
            });
            using var resp = await _svcApi.Post(
                $"{ApiBase}/v3/list/mylist/items",
                new StringContent(body, Encoding.UTF8, "application/json"));
            resp.EnsureSuccessStatusCode();
            // The entry is marked stale rather than deleted so its ETag survives; the next
            // GetMyList skips the fast path but still sends that ETag. When nothing is cached,
            // there is nothing to mark.
            var cacheCol = _repo.Find<ContentCollectionEntity>("mylist");
            if (cacheCol != null)
            {
                cacheCol.IsStale = true;
                _repo.Upsert("mylist", cacheCol);
            }
        }

        /// <summary>
        /// Mirrors AddToMyList, using Delete with the same body shape. A failure status throws
        /// before the cache is touched, leaving it as it was.
        /// </summary>
        public async Task RemoveFromMyList(
            string mediaType, string contentId, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            var body = JsonSerializer.Serialize(new{
                items = new []{ new { mediaType, contentId } }
            });
            using var resp = await _svcApi.Delete(
                $"{ApiBase}/v3/list/mylist/items",
                new StringContent(body, Encoding.UTF8, "application/json"));
            resp.EnsureSuccessStatusCode();
            var cacheCol = _repo.Find<ContentCollectionEntity>("mylist");
            if (cacheCol != null)
            {
                cacheCol.IsStale = true;
                _repo.Upsert("mylist", cacheCol);
            }
        }
        #endregion mylist

        #region rating
        /// <summary>
        /// Posts {"rating":value} for a movie. The value is sent without range checks, and no
        /// cached entry is marked stale.
        /// </summary>
        public async Task RateMovie(
            string movieId, decimal value, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            var body = JsonSerializer.Serialize(new {rating = value});
            using var resp = await _svcApi.Post(
                $"{ApiBase}/v3/movie/{movieId}/rating",
                new StringContent(body, Encoding.UTF8, "application/json"));
            resp.EnsureSuccessStatusCode();
        }
        /// <summary>
        /// Same request as RateMovie, sent to the TV endpoint.
        /// </summary>
        public async Task RateTvShow(
            string tvId, decimal value, ApiRequestParameters reqParams)
        {
            _svcApi.RequestParam(reqParams);
            var body = JsonSerializer.Serialize(new {rating = value});
            using var resp = await _svcApi.Post(
                $"{ApiBase}/v3/tv/{tvId}/rating",
                new StringContent(body, Encoding.UTF8, "application/json"));
            resp.EnsureSuccessStatusCode();
        }
        #endregion rating

        #endregion vods

        #region config
        /// <summary>
        /// Returns the app configuration, cached under app_config with the same fresh, NotModified
        /// and OK steps as the list methods. The DTO itself is the cache entry, so it carries ETag,
        /// ExpireAt and IsStale.
        /// </summary>
        public async Task<AppConfigDto> GetAppConfig(ApiRequestParameters reqParams)
        {
            var appConf = _repo.Find<AppConfigDto>("app_config");
            if (appConf != null && !appConf.IsStale && appConf.ExpireAt > DateTime.Now)
            {
                return appConf;
            }
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi.Get(
              $"{ApiBase}/v3/configuration/app", true, appConf?.ETag);
            if (resp.StatusCode == System.Net.HttpStatusCode.NotModified
              && appConf != null)
            {
                return appConf;
            }
            resp.EnsureSuccessStatusCode();
            var etag = resp.Headers.ETag?.ToString();
            var stream = await resp.Content.ReadAsStreamAsync();
            // The camelCase policy maps JSON names such as forceUpgrade onto the PascalCase
            // properties, and JsonStringEnumConverter lets enum values arrive as strings.
            appConf = await JsonSerializer.DeserializeAsync<AppConfigDto>(stream,
              new JsonSerializerOptions
              {
                  PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                  Converters = { new JsonStringEnumConverter() }
              });
            // ETag and expiry are set after deserializing because they come from the response
            // headers and the clock, not from the body; ExpireAt is now plus 15 minutes.
            appConf.ETag = etag;
            appConf.ExpireAt = DateTime.Now.AddMinutes(15);
            _repo.Upsert("app_config", appConf);
            return appConf;
        }

        /// <summary>
        /// Fetches the current user's profile from the identity host. Any exception, including the
        /// one EnsureSuccessStatusCode raises on a non-success status, is caught and turned into a
        /// null result, so callers must handle null.
        /// </summary>
        public async Task<UserProfileDto> GetProfile(
          ApiRequestParameters reqParams)
        {
            try
            {
                _svcApi.RequestParam(reqParams);
                using var respUser = await _svcApi
                  .Get($"{IdentityBase}/profile/my");
                respUser.EnsureSuccessStatusCode();
                var stream = await respUser.Content.ReadAsStreamAsync();
                return await JsonSerializer.DeserializeAsync<UserProfileDto>(
                  stream,
                  new JsonSerializerOptions
                  {
                      PropertyNamingPolicy = JsonNamingPolicy.CamelCase
                  });
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Throws AppVersionNotSupportedException when the configuration, possibly served from its
        /// 15-minute cache, has ForceUpgrade set; callers run it before their own cache lookups.
        /// </summary>
        private async Task CheckAppVersion(ApiRequestParameters reqParams)
        {
            var appConf = await GetAppConfig(reqParams);
            if (appConf.ForceUpgrade)
            {
                throw new AppVersionNotSupportedException();
            }
        }
        #endregion config

        /// <summary>
        /// Returns a named list, cached per listName under featuredlist-{listName} for 2 minutes,
        /// with items of the Live, Tv and Movie media types.
        /// </summary>
        public async Task<ContentCollection> GetFeaturedList(
            string listName, ApiRequestParameters reqParams)
        {
            var cached = _repo
              .Find<ContentCollectionEntity>($"featuredlist-{listName}");
            if (cached != null && !cached.IsStale && cached.ExpireAt > DateTime.Now)
            {
                return new ContentCollection(cached.Items) { Title = cached.Title };
            }
            _svcApi.RequestParam(reqParams);
            using var resp = await _svcApi.Get(
              $"{ApiBase}/v3/list/{listName}?language={_lan}",
              true,
              cached?.ETag);
            if (resp.StatusCode == System.Net.HttpStatusCode.NotModified
              && cached != null)
            {
                return new ContentCollection(cached.Items) { Title = cached.Title };
            }
            // A 404 does not throw. It returns whatever items are cached, even expired or stale
            // ones, or an empty collection, with no title set and the cache left unchanged.
            if (resp.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return new ContentCollection(cached?.Items ?? new List<CatalogItem>());
            }
            resp.EnsureSuccessStatusCode();
            var eTag = resp.Headers.ETag?.ToString();
            var stream = await resp.Content.ReadAsStreamAsync();
            using var json = await JsonDocument.ParseAsync(stream);
            var items = new List<CatalogItem>();
            foreach (var item in json.RootElement.GetProperty("results").EnumerateArray())
            {
                // Unlike GetMyList, entries with an unrecognized mediaType are skipped, so the row
                // can be shorter than the results array.
                var mediaType = item.GetString("mediaType");
                if (mediaType == "Live")
                {
                    // Live entries read their id from contentId and carry StartsAt and EndsAt
                    // offsets, while TV and movie entries read id. All three use the backdrop
                    // image as their thumbnail.
                    items.Add(new CatalogItem
                    {
                        ContentId = item.GetProperty("contentId").GetString(),
                        Title = item.GetString("title"),
                        ThumbUrl = item.GetImagePath("backdropPath", "w300"),
                        StartsAt = item.GetProperty("startsAt").GetDateTimeOffset(),
                        EndsAt = item.GetProperty("endsAt").GetDateTimeOffset(),
                        ContentCategory = ContentMediaType.LiveVideo
                    });
                }
                else if (mediaType == "Tv")
                {
                    items.Add(new CatalogItem
                    {
                        ContentId = item.GetProperty("id").GetString(),
                        Title = item.GetString("originalName"),
                        ThumbUrl = item.GetImagePath("backdropPath", "w300"),
                        ContentCategory = item.GetString("type") == "Video"
                        ? ContentMediaType.Video : ContentMediaType.TvSeries
                    });
                }
                else if (mediaType == "Movie")
                {
                    items.Add(new CatalogItem
                    {
                        ContentId = item.GetProperty("id").GetString(),
                        Title = item.GetString("originalTitle"),
                        ThumbUrl = item.GetImagePath("backdropPath", "w300"),
                        ContentCategory = ContentMediaType.Movie
                    });
                }
            }
            // As in GetMyList, the title comes from the reply's name field and is stored with the
            // entry, so cache hits return the same title.
            var outCol = new ContentCollection(items)
            {
                Title = json.RootElement.GetString("name")
            };
            _repo.Upsert($"featuredlist-{listName}",
              new ContentCollectionEntity
              {
                  ETag = eTag,
                  Title = outCol.Title,
                  Items = outCol.ToList(),
                  IsStale = false,
                  ExpireAt = DateTime.Now.AddMinutes(_cacheDurationMinutes)
              });
            return outCol;
        }
    }
}
