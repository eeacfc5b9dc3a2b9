/*
 * Asynchronous contract for the catalog backend. It covers latest and oldest listings, show and
 * movie details, episodes and related titles, the user's list and ratings, and the app
 * configuration and user profile. Every call takes ApiRequestParameters.
 */
using System.Threading.Tasks;
using Core.Domain.Models;
using Core.Ui.Prism.Business.Dto;

namespace Core.Ui.Prism.Business
{
    public interface ITmdbService
    {
        Task<ContentCollection> GetCatchupTvShows(string liveChannelId, ApiRequestParameters reqParams);

        Task<ContentCollection> GetFeaturedList(string listName, ApiRequestParameters reqParams);

        /// <summary>
        /// page defaults to 1; a null poster or backdrop size leaves the choice to the
        /// implementation.
        /// </summary>
        Task<ContentCollection> GetLatestPublished(ApiRequestParameters reqParams, int page = 1, string posterSize = null, string backdropSize = null);

        Task<ContentCollection> GetLatestTvShows(ApiRequestParameters reqParams, int page = 1, string posterSize = null, string backdropSize = null);

        Task<ContentCollection> GetLatestMovies(ApiRequestParameters reqParams, int page = 1, string posterSize = null, string backdropSize = null);

        Task<ContentCollection> GetOldestTvShows(ApiRequestParameters reqParams, int page = 1, string posterSize = null, string backdropSize = null);

        Task<VodItemDetail> GetTvShowDetail(string showId, ApiRequestParameters reqParams);

        /// <summary>
        /// seasonNo picks the season whose episodes are returned for the show.
        /// </summary>
        Task<ContentCollection> GetTvShowEpisodes(string showId, int seasonNo, ApiRequestParameters reqParams);

        Task<VodItemDetail> GetMovieDetail(string movieId, ApiRequestParameters reqParams);

        Task<ContentCollection> GetRelatedTvShows(string showId, ApiRequestParameters reqParams);

        Task<ContentCollection> GetRelatedMovies(string movieId, ApiRequestParameters reqParams);

        Task<ContentCollection> GetMyList(ApiRequestParameters reqParams);

        Task<CatalogItem> GetMyListItem(string contentId, ApiRequestParameters reqParams);

        /// <summary>
        /// Adding and removing both name the item by mediaType together with contentId.
        /// </summary>
        Task AddToMyList(string mediaType, string contentId, ApiRequestParameters reqParams);

        Task RemoveFromMyList(string mediaType, string contentId, ApiRequestParameters reqParams);

        Task RateMovie(string movieId, decimal value, ApiRequestParameters reqParams);

        Task RateTvShow(string tvId, decimal value, ApiRequestParameters reqParams);

        /// <summary>
        /// Returns the same AppConfigDto shape that carries ads keyed by string.
        /// </summary>
        Task<AppConfigDto> GetAppConfig(ApiRequestParameters reqParams);

        Task<UserProfileDto> GetProfile(ApiRequestParameters reqParams);
    }
}
