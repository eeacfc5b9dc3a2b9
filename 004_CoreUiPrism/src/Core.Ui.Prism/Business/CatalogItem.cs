/*
 * Holds the display data for one catalog entry: titles and text, image addresses, release and
 * publish dates, a runtime count, an optional start and end time, and a media category.
 */
using Core.Domain.Models;
using System;

namespace Core.Ui.Prism.Business
{
    public class CatalogItem
    {
        public string ContentId { get; set; }

        public string Title { get; set; }

        public string HighlightText { get; set; }

        public string ThumbUrl { get; set; }

        public string BackdropUrl { get; set; }

        public string Overview { get; set; }

        public DateTime ReleaseDate { get; set; }

        public DateTime PublishDate { get; set; }

        public int Runtime { get; set; }

        public DateTimeOffset? StartsAt { get; set; }

        public DateTimeOffset? EndsAt { get; set; }

        public ContentMediaType ContentCategory { get; set; }

        /// <summary>
        /// Computed on each read, so it always follows ContentCategory without being stored.
        /// </summary>
        public bool IsLiveVideo => ContentCategory == ContentMediaType.LiveVideo;
    }
}
