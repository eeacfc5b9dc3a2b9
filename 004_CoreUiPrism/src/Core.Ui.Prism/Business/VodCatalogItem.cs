/*
 * Detail record that the catalog service returns for both movies and TV shows. It holds movie
 * fields such as director and runtime next to series fields such as season count, creator and
 * first air date.
 */
using Core.Domain.Models;
using System;

namespace Core.Ui.Prism.Business
{
    public class VodCatalogItem
    {
    }

    public class VodItemDetail
    {
        public string ContentId { get; set; }

        public string Overview { get; set; }

        public string Starring { get; set; }

        public string Director { get; set; }

        public DateTime ReleaseDate { get; set; }

        public int Runtime { get; set; }

        public int NoOfSeasons { get; set; }

        public string Creator { get; set; }

        public DateTime FirstAirDate { get; set; }
    }
}
