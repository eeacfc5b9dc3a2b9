/*
 * Backs the live TV home screen: it loads the app config, an ad, a featured list and the live TV
 * catalog, and turns the catalog's sections into titled groups of channels. IsBusy is shared
 * state. Initialize sets it before loading. Any of three paths can clear it: the ad's loaded
 * command, PopulateVm when there is no ad, or the end of loading. Selecting an item casts it when
 * a Chromecast is connected. Otherwise it plays a live channel, opens the live detail page for
 * catch-up, or opens the VOD detail page. A LoginEvent reloads the config, catalog and featured
 * list.
 */
using Com.OneSignal;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Business.Dto;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Services;
using GoogleAnalytics;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core.Ui.Prism.ViewModels
{
    public class LiveTvPageViewModel : ViewModelWithCastPlay
    {
        public LiveTvPageViewModel(
            INavigationService svcNav,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            IPageDialogService dlg,
            ILocalizedResource localRes,
            IChromeCastService svcChromecast,
            IDialogService dlgSvc,
            ITmdbService svcTmdb,
            IAdProvider adprovider) : base(svcNav, svcApp, svcCatalog, ea, localRes, svcChromecast, dlg, dlgSvc)
        {
            _dlg = dlg;
            _dlgSvc = dlgSvc;
            _svcTmdb = svcTmdb;
            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelectedAsync);
            // The success flag is not read; every LoginEvent reloads the config, the catalog and
            // the featured list, so content can change with the signed-in user.
            ea.GetEvent<LoginEvent>().Subscribe(async (success) =>
            {
                // Clears the existing groups first; PopulateVm then assigns a new collection with
                // the reloaded sections.
                ContentGroups?.Clear();
                _conf = await _svcTmdb.GetAppConfig(await GetApiRequestParams());
                var fetchTvChannels = SvcCatalog.FetchCatalog(CatalogType.LiveTv, await GetApiRequestParams(), false, true);
                // The catalog and the featured list load concurrently; awaiting the finished fetch
                // task afterwards only reads its result.
                await Task.WhenAll(fetchTvChannels, RefreshFeaturedItems());
                var cat = await fetchTvChannels;
                PopulateVm(cat);
                await RefreshFeaturedItems();
            });

            // When an ad is present, the busy indicator stays up until the ad signals that it has
            // loaded.
            OnAdLoaded = new DelegateCommand(() => IsBusy = false);
            _adprovider = adprovider;
        }

        /// <summary>
        /// Gets or sets the list of featured channels
        /// </summary>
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

        public ICommand OnAdLoaded { get; }

        private readonly IPageDialogService _dlg;
        private readonly IDialogService _dlgSvc;
        private readonly ITmdbService _svcTmdb;

        private AppConfigDto _conf;
        private readonly IAdProvider _adprovider;
        private ObservableCollection<ContentCollection> _contentGroups;
        private ContentCollection _featureList;
        private AdItemDto _adItem;
        private bool _isBusy;

        /// <summary>
        /// Gets the ICommand used for tracking item selection
        /// </summary>
        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }

        /// <summary>
        /// Gets or sets the list of grouped channels
        /// </summary>
        public ObservableCollection<ContentCollection> ContentGroups
        {
            get => _contentGroups;
            set => SetProperty(ref _contentGroups, value);
        }
   
        public AdItemDto Ad
        {
            get => _adItem;
            set => SetProperty(ref _adItem, value);
        }

        protected virtual async void ItemSelectedAsync(CatalogItem contentItem)
        {
            // A connected Chromecast takes precedence, so every item type is cast rather than
            // opened on the device.
            if (Chromecast.IsConnected)
            {
                await CombinedPolicy.ExecuteAsync(() => PlayOnChromecast(contentItem.ContentId, contentItem.Title, contentItem.ThumbUrl));
            }
            else if (contentItem.ContentCategory == ContentMediaType.LiveVideo)
            {
                // Example: with catch-up enabled, an item whose StartsAt is null opens the live
                // detail page, but one with StartsAt set plays directly; with catch-up disabled,
                // every live item plays directly.
                if (!_conf.EnableCatchup || contentItem.StartsAt.HasValue)
                {
                    await CombinedPolicy.ExecuteAsync(() => NavigateToVideoPlayer(contentItem.ContentId, contentItem.Title, null, true, false, true));
                }
                else
                {
                    // navigate to live details page for catchup tv
                    var parameters = new NavigationParameters
                    {
                        { "contentId", contentItem.ContentId },
                        { "title", contentItem.Title },
                        { "overview", contentItem.Overview },
                        { "logoUrl", contentItem.ThumbUrl }
                    };
                    // These keys match the AutoInitialize names on LiveDetailPageViewModel, which
                    // fill its ContentId, Title, Overview and LogoUrl.
                    await NavigationService.NavigateAsync("LiveDetailPage", parameters);
                }
            }
            else
            {
                // Example: a Movie gives isMovie true and hasTvSeasons false, a Video gives both
                // false, and any other non-live category gives isMovie false and hasTvSeasons
                // true.
                var parameters = new NavigationParameters
                    {
                        { "contentId", contentItem.ContentId },
                        { "title", contentItem.Title },
                        { "overview", contentItem.Overview },
                        { "backdropUrl", contentItem.BackdropUrl },
                        { "releaseDate", contentItem.ReleaseDate },
                        { "isMovie", contentItem.ContentCategory == ContentMediaType.Movie },
                        { "hasTvSeasons", (contentItem.ContentCategory != ContentMediaType.Video && contentItem.ContentCategory != ContentMediaType.Movie) },
                    };
                await NavigationService.NavigateAsync("VodDetailPage", parameters);
            }
        }

        protected async Task RefreshCatalogItems()
        {
            // The catalog is fetched twice with a different third argument. Each result is shown
            // in turn, so the second replaces the first once it arrives.
            var cat = await SvcCatalog.FetchCatalog(CatalogType.LiveTv, await GetApiRequestParams(), true, true);
            PopulateVm(cat);

            cat = await SvcCatalog.FetchCatalog(CatalogType.LiveTv, await GetApiRequestParams(), false, true);
            PopulateVm(cat);
        }

        private void PopulateVm(Catalog cat)
        {
            // A null catalog leaves the current groups untouched.
            if (cat == null) return;
            var groups = new List<ContentCollection>();
            // The do-while reads the section that is current on entry before calling NextSection,
            // so that first section always becomes a group, and the loop ends when NextSection
            // returns false.
            do
            {
                // Only these five fields are copied. Fields such as Overview, BackdropUrl and
                // StartsAt are not taken from the catalog for items in these groups.
                List<CatalogItem> items = cat.ContentItems.Select(x => new CatalogItem
                {
                    ContentId = x.ContentId,
                    Title = x.Title,
                    HighlightText = x.TagHighlight,
                    ThumbUrl = x.ThumbUrl,
                    ContentCategory = x.ContentMediaType
                }).ToList();
                groups.Add(new ContentCollection(items) { Title = cat.CurrentSectionName });
            } while (cat.NextSection());
            // With an ad present, OnAdLoaded clears the busy state instead.
            if (Ad == null) IsBusy = false;
            // A new collection is assigned rather than filled in place, so bindings receive one
            // property change for the whole set of groups.
            ContentGroups = new ObservableCollection<ContentCollection>(groups);
        }

        private async Task RefreshFeaturedItems()
        {
            // Empties the old list before the awaited fetch replaces it.
            FeaturedList?.Clear();
            FeaturedList = await _svcTmdb.GetFeaturedList("featured", await GetApiRequestParams());
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // Sets the current catalog type on every visit, even when the content below is already
            // loaded.
            SvcApp.CurrentCatalogType = CatalogType.LiveTv;
            GoogleAnalyticsService.SendView("Catalog-Live");
            // Loading and the prompts run only while ContentGroups is null, so a return visit
            // after a successful load reuses the loaded groups.
            if (ContentGroups == null)
            {
                IsBusy = true;
                await IgnoreAllPolicy.ExecuteAsync(async () => { Ad = await _adprovider.GetAd("live_home", await GetApiRequestParams()); });
                await CombinedPolicy.ExecuteAsync(async () =>
                {
                    _conf = await _svcTmdb.GetAppConfig(await GetApiRequestParams());
                    // The config is fetched before these two run, and ItemSelectedAsync later
                    // reads its EnableCatchup flag.
                    await Task.WhenAll(RefreshFeaturedItems(), RefreshCatalogItems());
                });

                // Ends the busy state once loading finishes, whether or not the ad has loaded.
                IsBusy = false;

                // Rate us prompt
                if (!Preferences.Get("dontask", false))
                {
                    // A missing first-launch date defaults to today, which gives 0 days and so no
                    // prompt.
                    var firstlaunch = Preferences.Get("firstlaunch_date", DateTime.Today);
                    var launchcount = Preferences.Get("launch_count", 0);
                    var daysSinceFirstLaunch = (DateTime.Today - firstlaunch).TotalDays;
                    // Example: first launch 8 days ago with 12 launches shows the rating dialog; 8
                    // days with 9 launches, or 6 days with 20 launches, does not.
                    if (daysSinceFirstLaunch >= 7 && launchcount >= 10)
                    {
                        _dlgSvc.ShowDialog("Rateus");
                    }
                }

                // The OneSignal trigger is added only when the key has been stored, using the
                // stored value.
                if (Preferences.ContainsKey(AppConstants.IamTriggerKey))
                {
                    OneSignal.Current.AddTrigger("iam", Preferences.Get(AppConstants.IamTriggerKey, ""));
                }
            }
        }
    }
}
