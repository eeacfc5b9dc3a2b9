/*
 * Drives the on-demand catalog screen: on first initialization it loads an ad, then four paged
 * content rows and a featured list, which the view binds to through property-change notifications.
 * RefreshCatalogItems and RefreshFeaturedItems run concurrently, both on first load and again
 * whenever a LoginEvent is published, so the rows and featured list are rebuilt with fresh request
 * parameters. Each row carries its own LoadMoreCommand that appends further pages until a page
 * comes back empty. Selecting an item navigates to the detail page, passing the item's fields as
 * navigation parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Business.Dto;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Polly;

namespace Core.Ui.Prism.ViewModels
{
    public class OndemandPageViewModel : ViewModelWithCastPlay, IInitialize
    {
        private ITmdbService _svcTmdb;
        private readonly IAdProvider _adprovider;
        private ICollection<ContentCollection> _contentGroups;
        private ContentCollection _featureList;
        private bool _isBusy;
        private AdItemDto _adItem;

        public OndemandPageViewModel(INavigationService navigationService, IAppService svcApp,
            ICatalogService svcCatalog, IEventAggregator ea, IPageDialogService dlg, IChromeCastService svcChromecast,
            ITmdbService svcTmdb, ILocalizedResource res, IDialogService dlgSvc, IChromeCastService chromecast,
            IAdProvider adprovider)
            : base(navigationService, svcApp, svcCatalog, ea, res, chromecast, dlg, dlgSvc)
        {
            _svcTmdb = svcTmdb;
            _adprovider = adprovider;

            // The event payload is ignored, so any published LoginEvent triggers a refresh; the
            // retry policy re-runs both refreshes together once more if either throws.
            ea.GetEvent<LoginEvent>().Subscribe(async success =>
            {
                await Policy.Handle<Exception>().RetryAsync().ExecuteAsync(async () =>
                {
                    await Task.WhenAll(RefreshCatalogItems(), RefreshFeaturedItems());
                });
            });

            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelected);
        }

        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }

        public ICollection<ContentCollection> ContentGroups
        {
            get => _contentGroups;
            set => SetProperty(ref _contentGroups, value);
        }

        public ContentCollection FeaturedList
        {
            get => _featureList;
            set => SetProperty(ref _featureList, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        /// <summary>
        ///     OnDemand Ad
        /// </summary>
        public AdItemDto Ad
        {
            get => _adItem;
            set => SetProperty(ref _adItem, value);
        }

        private async void ItemSelected(CatalogItem contentItem)
        {
            // hasTvSeasons is true for every category other than Video and Movie, so any other
            // media type is treated as a series by the detail page.
            NavigationParameters param = new NavigationParameters
            {
                { "contentId", contentItem.ContentId },
                { "title", contentItem.Title },
                { "overview", contentItem.Overview },
                { "backdropUrl", contentItem.BackdropUrl },
                { "releaseDate", contentItem.ReleaseDate },
                { "isMovie", contentItem.ContentCategory == ContentMediaType.Movie },
                { "hasTvSeasons", contentItem.ContentCategory != ContentMediaType.Video && contentItem.ContentCategory != ContentMediaType.Movie }
            };
            await NavigationService.NavigateAsync("VodDetailPage", param);
        }

        private async Task RefreshCatalogItems()
        {
            // These request parameters are captured by every LoadMoreCommand below, so later pages
            // reuse the values from this refresh until the next refresh replaces the commands.
            ApiRequestParameters apiReq = await GetApiRequestParams();
            var colTasks = new Task<ContentCollection>[]
            {
                _svcTmdb.GetLatestPublished(apiReq),
                _svcTmdb.GetLatestMovies(apiReq),
                _svcTmdb.GetLatestTvShows(apiReq),
                _svcTmdb.GetOldestTvShows(apiReq)
            };
            // WhenAll throws if any of the four requests fails, which lets the caller's policy
            // handle it; the awaits below only read the already completed results by array
            // position.
            await Task.WhenAll(colTasks);
            ContentCollection newArrivals = await colTasks[0];
            ContentCollection latestMovies = await colTasks[1];
            ContentCollection latestShows = await colTasks[2];
            ContentCollection oldShows = await colTasks[3];

            // OnLoadMore commands
            newArrivals.RemainingItemsThreshold = 1;
            // A threshold of 1 makes the bound list ask for more when one item remains unseen;
            // setting it to -1 elsewhere stops further requests for that row.
            latestShows.RemainingItemsThreshold = 1;
            latestMovies.RemainingItemsThreshold = 1;
            oldShows.RemainingItemsThreshold = 1;

            // CurrentPage is incremented before the request, so a row on page 1 asks for page 2;
            // an empty page ends paging for this row, otherwise each item is appended in order.
            newArrivals.LoadMoreCommand = new DelegateCommand(async () =>
            {
                ContentCollection res = await _svcTmdb.GetLatestPublished(apiReq, ++newArrivals.CurrentPage);
                if (res.Count == 0)
                    newArrivals.RemainingItemsThreshold = -1;
                else
                    res.ToList().ForEach(newArrivals.Add);
            });

            latestShows.LoadMoreCommand = new DelegateCommand(async () =>
            {
                ContentCollection res = await _svcTmdb.GetLatestTvShows(apiReq, ++latestShows.CurrentPage);
                if (res.Count == 0)
                    latestShows.RemainingItemsThreshold = -1;
                else
                    res.ToList().ForEach(latestShows.Add);
            });
            latestMovies.LoadMoreCommand = new DelegateCommand(async () =>
            {
                ContentCollection res = await _svcTmdb.GetLatestMovies(apiReq, ++latestMovies.CurrentPage);
                if (res.Count == 0)
                    latestMovies.RemainingItemsThreshold = -1;
                else
                    res.ToList().ForEach(latestMovies.Add);
            });

            oldShows.LoadMoreCommand = new DelegateCommand(async () =>
            {
                ContentCollection res = await _svcTmdb.GetOldestTvShows(apiReq, ++oldShows.CurrentPage);
                if (res.Count == 0)
                    oldShows.RemainingItemsThreshold = -1;
                else
                    res.ToList().ForEach(oldShows.Add);
            });

            // Display order differs from request order: new arrivals, latest movies, latest shows,
            // then oldest shows.
            ContentGroups = new Collection<ContentCollection>(new[]
            {
                newArrivals, latestMovies, latestShows, oldShows
            });
        }

        private async Task RefreshFeaturedItems()
        {
            // The old featured list is emptied before the new one is assigned, so anything still
            // bound to the previous instance sees it cleared.
            FeaturedList?.Clear();
            FeaturedList = await _svcTmdb.GetFeaturedList("featured-ondemand", await GetApiRequestParams());
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // A "retry" parameter re-runs initialization, which reloads only if no content was
            // loaded yet; "auth_required" sends the user to the login page instead.
            if (parameters.ContainsKey("retry"))
            {
                Initialize(parameters);
            }
            else if (parameters.ContainsKey("auth_required"))
            {
                await NavigationService.NavigateAsync("LoginPage");
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            SvcApp.CurrentCatalogType = CatalogType.Ondemand;
            GoogleAnalytics.GoogleAnalyticsService.SendView("Catalog-Ondemand");
            // Content loads only once per view model instance; later initializations only update
            // the catalog type and analytics, and refreshes after that come from the login
            // subscription.
            if (ContentGroups == null)
            {
                IsBusy = true;
                // The ad is requested before the catalog, under a separate policy from the catalog
                // refresh, which runs afterwards under CombinedPolicy.
                await IgnoreAllPolicy.ExecuteAsync(async () => { Ad = await _adprovider.GetAd("ondemand_home", await GetApiRequestParams()); });

                await CombinedPolicy.ExecuteAsync(async () =>
                {
                    await Task.WhenAll(RefreshCatalogItems(), RefreshFeaturedItems());
                });

                IsBusy = false;
            }
        }
    }
}
