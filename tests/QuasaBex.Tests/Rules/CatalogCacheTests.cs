/*
 * Checks the catalog cache and conditional fetches against the test server. A fetched catalog is
 * stored with its ETag. A fetch with onlyIfModified keeps the cached copy while the cached ETag
 * still matches, and a stale ETag or an unconditional fetch replaces it. The tests write the cache
 * directly under the key the service reads, so a kept one-item copy can be told apart from the
 * server's five-item catalog. Further tests cover media cached without expiry and an app config
 * saved without an ETag; the config test toggles a server flag and restores it in finally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Models;
using Core.Domain.Repository;
using QuasaBex.Server;
using Xunit;

namespace QuasaBex.Tests.Rules
{
    public class CatalogCacheTests
    {
        [Fact]
        public async Task CatalogIsCachedWithItsETagAndKeptWhenTheServerAnswersNotModified()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            var svc = RulesApp.Resolve<ICatalogService>();
            var cache = RulesApp.Resolve<ICacheManager<Catalog>>();

            // the phone started on Live TV: nothing of the radio catalog is cached yet
            Assert.Null(await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params(), onlyFromCache: true));
            // An ordinary fetch goes to the server and, as the next cache-only read shows, fills
            // the cache.
            var fetched = await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params());
            Assert.Equal(5, fetched.AllContents.Length);
            Assert.False(string.IsNullOrEmpty(fetched.ETag));
            var cached = await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params(), onlyFromCache: true);
            Assert.Equal(fetched.ETag, cached.ETag);
            Assert.Equal(fetched.AllContents.Select(x => x.ContentId), cached.AllContents.Select(x => x.ContentId));

            // a cached copy under the server's ETag (here cut to one item) is what a 304 keeps
            var page = fetched.Pages.Take(1).ToList();
            // The key must match the one FetchCatalog reads, or the conditional fetch would find
            // nothing cached.
            cache.Set("catalog_Radio", new Catalog(fetched.AllContents.Take(1).ToList(), CatalogType.Radio, fetched.ETag, page));
            var kept = await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params(), onlyIfModified: true);
            // rd-dhakafm is the first content of the fetched catalog, so a single item here proves
            // the cached copy was returned.
            Assert.Equal("rd-dhakafm", Assert.Single(kept.AllContents).ContentId);

            // an unconditional fetch, or a stale ETag, brings the server's catalog and caches it again
            Assert.Equal(5, (await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params())).AllContents.Length);
            // A made-up quoted ETag no longer matches the server's, so the conditional fetch
            // receives the full catalog.
            cache.Set("catalog_Radio", new Catalog(fetched.AllContents.Take(1).ToList(), CatalogType.Radio, "\"stale\"", page));
            Assert.Equal(5, (await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params(), onlyIfModified: true)).AllContents.Length);
            // The refetched catalog replaced the stale entry in the cache, ETag included.
            Assert.Equal(fetched.ETag, (await svc.FetchCatalog(CatalogType.Radio, RulesApp.Params(), onlyFromCache: true)).ETag);
        }

        [Fact]
        public async Task MediaCachedWithoutExpiryIsKept()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            var cache = RulesApp.Resolve<ICacheManager<MediaObject>>();
            cache.Set("kept", new MediaObject { MediaUrl = "a.m3u8" });
            // One entry is stored with the plain setter and one with the overload that takes an
            // extra key. Both must be readable right after.
            cache.Set("kept-related", "related", new MediaObject { MediaUrl = "b.m3u8" });
            // The null-conditional access makes a missing entry fail the assertion instead of
            // throwing.
            Assert.Equal("a.m3u8", cache.Get("kept")?.MediaUrl);
            Assert.Equal("b.m3u8", cache.Get("kept-related")?.MediaUrl);
        }

        [Fact]
        public async Task AppConfigAnsweredWithoutAnETagIsSavedAndReturned()
        {
            using var app = await AppHarness.Start(waitFor: "Dhaka News 24");
            var repo = RulesApp.Resolve<IAppConfRepository>();
            var expired = repo.Get();
            // Backdates the stored config to one minute beyond its own expiry, so it counts as
            // expired.
            expired.CreatedAt = DateTime.Now.AddMinutes(-expired.ExpiryMins - 1);
            repo.SaveUpdate(expired);
            try
            {
                // With ETags turned off on the server, the refreshed config has no ETag but must
                // still be saved, which the newer CreatedAt shows.
                Backend.SendsETags = false;
                var fresh = await RulesApp.Resolve<IAppService>().RefreshAppConfig(RulesApp.Params());
                Assert.Null(fresh.ETag);
                Assert.True(repo.Get().CreatedAt > expired.CreatedAt);
            }
            finally
            {
                // Backend is static and shared, so the flag is restored even if an assertion
                // fails.
                Backend.SendsETags = true;
            }
        }
    }
}
