/*
 * Checks the catalog domain model with plain calls and no running app. A Catalog is built from
 * contents and pages: each content's Page number puts it in a section, sections are stepped
 * through in page order with NextSection, and a page's advert is replaced by NoAd when the test
 * expects it to be dropped. The other tests check enum descriptions and how content URLs are
 * built.
 */
using System;
using System.Collections.Generic;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Xunit;

namespace QuasaBex.Tests.Domain
{
    public class CatalogTests
    {
        /// <summary>
        /// Title is set to the id, and Page picks which CatalogPage section the channel falls into.
        /// </summary>
        private static LiveStreamChannel Channel(string id, int page) => new LiveStreamChannel { ContentId = id, Page = page, Title = id };

        /// <summary>
        /// Every page is given a banner at the given placement index, so the tests can see whether
        /// the Catalog keeps it or turns it into NoAd.
        /// </summary>
        private static CatalogPage Page(string title, int placementIndex) =>
            new CatalogPage { Title = title, Ad = new Advert { Type = AdType.Banner, PlacementIndex = placementIndex } };

        [Fact]
        public void SectionsAreWalkedInPageOrderAndAdvertsPastTheirItemsAreDropped()
        {
            var contents = new List<Content> { Channel("a", 1), Channel("b", 1), Channel("c", 2) };
            // Channels a and b are on page 1 and go to "News"; c is on page 2 and goes to
            // "Sports".
            var catalog = new Catalog(contents, CatalogType.LiveTv, "etag", new[] { Page("News", 2), Page("Sports", 5) });

            Assert.Equal(2, catalog.NoOfSections);
            Assert.Equal("News", catalog.CurrentSectionName);
            Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(catalog.ContentItems, x => x.ContentId));
            // News has two items and placement 2, so its banner stays; Sports has one item and
            // placement 5, so its ad becomes NoAd.
            Assert.Equal(AdType.Banner, catalog.CurrentPage.Ad.Type);

            Assert.True(catalog.NextSection());
            Assert.Equal("Sports", catalog.CurrentSectionName);
            Assert.Equal("c", catalog[0].ContentId);
            Assert.Equal(AdType.NoAd, catalog.CurrentPage.Ad.Type);
            // NextSection returns false once the last section is current.
            Assert.False(catalog.NextSection());
        }

        [Fact]
        public void CatalogWithoutContentsHasNoAdAndRefusesSeveralPages()
        {
            // With no contents, a single page is accepted, but its advert becomes NoAd and the
            // section name is empty.
            var empty = new Catalog(new List<Content>(), CatalogType.Radio, null, new[] { Page("Only", 0) });
            Assert.Equal(AdType.NoAd, empty.Pages[0].Ad.Type);
            Assert.Equal("", empty.CurrentSectionName);

            // Two pages are refused when there are no contents, and also when the only channel
            // fills page 1 alone.
            Assert.Throws<InvalidOperationException>(() =>
                new Catalog(new List<Content>(), CatalogType.Radio, null, new[] { Page("1", 0), Page("2", 0) }));
            Assert.Throws<InvalidOperationException>(() =>
                new Catalog(new List<Content> { Channel("a", 1) }, CatalogType.LiveTv, null, new[] { Page("1", 0), Page("2", 0) }));
        }

        [Fact]
        public void MimeTypeDescriptionIsTheMediaTypeSentToThePlayer()
        {
            Assert.Equal("application/vnd.apple.mpegurl", MimeType.Hls.GetDescription());
            Assert.Equal("LiveTv", CatalogType.LiveTv.GetDescription());
            // An undefined enum value gives an empty string instead of an exception.
            Assert.Equal(string.Empty, ((MimeType)42).GetDescription());
        }

        [Fact]
        public void ContentUrlsAreBuiltOnTheContentEndpoint()
        {
            var conf = new AppConfig { ApiEndpoint = new Uri("https://api.test/v2"), ContentEndpoint = new Uri("https://content.test/v2") };
            // The path is joined onto ContentEndpoint, keeping its /v2, and ApiEndpoint is not
            // used.
            Assert.Equal("https://content.test/v2/media/a.m3u8", conf.GetAbsoluteContentUrl("/media/a.m3u8"));
        }
    }
}
