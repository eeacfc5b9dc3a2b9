/*
 * Shows the user's saved list as up to two groups, one for live channels and one for everything
 * else. The list is rebuilt from the server each time the page appears, through the
 * IPageLifecycleAware OnAppearing hook. Initialize loads the app config and an ad. The config's
 * EnableCatchup flag decides whether a selected live item plays at once or opens the live detail
 * page. Error and IsBusy report the state of the last load to the view.
 */
using Core.Domain;
using Core.Domain.Exceptions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Business.Dto;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Services;
using GoogleAnalytics;
using Prism.AppModel;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Core.Ui.Prism.ViewModels
{
    public class MyListPageViewModel : ViewModelWithCastPlay, IPageLifecycleAware
    {
        public MyListPageViewModel(
            INavigationService navigationService,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            ILocalizedResource localResource,
            ITmdbService svcTmdb,
            IDialogService dlgSvc,
            IChromeCastService chromecast,
            IPageDialogService dlg,
            IAdProvider adprovider) : base(navigationService, svcApp, svcCatalog, ea, localResource, chromecast, dlg, dlgSvc)
        {
            _svcTmdb = svcTmdb;
            _adprovider = adprovider;
            _svcDlg = dlgSvc;
            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelected);
        }

        private async void ItemSelected(CatalogItem contentItem)
        {
            // Without a connection the selection does nothing.
            if (!await CheckInternet()) return;
            
            // A connected Chromecast takes precedence over every item type.
            if (Chromecast.IsConnected)
            {
                await PlayOnChromecast(contentItem.ContentId, contentItem.Title, contentItem.ThumbUrl);
            }
            else if (contentItem.ContentCategory == ContentMediaType.LiveVideo)
            {
                // A missing config, for example after a failed fetch in Initialize, counts as
                // catch-up disabled, so live items play directly.
                if (_conf?.EnableCatchup != true)
                {
                    await CombinedPolicy.ExecuteAsync(async () =>
                    {
                        // The media is fetched for every direct play here, with a progress dialog
                        // while it loads.
                        _svcDlg.ShowProgress(LocalResource.GetString("AcquiringLicense"));
                        var (media, mediaFlag) = await SvcCatalog.GetMediaObjectV3(contentItem.ContentId, await GetApiRequestParams(), false);
                        await NavigateToVideoPlayer(contentItem.ContentId, contentItem.Title, media, true, mediaFlag, true);
                    });
                }
                else
                {
                    // catchup tv channel
                    var parameters = new NavigationParameters
                    {
                        { "contentId", contentItem.ContentId },
                        { "title", contentItem.Title },
                        { "overview", contentItem.Overview },
                        { "logoUrl", contentItem.ThumbUrl }
                    };
                    // These keys match the AutoInitialize names on LiveDetailPageViewModel.
                    await NavigationService.NavigateAsync("LiveDetailPage", parameters);
                }
            }
            else
            {
                var parameters = new NavigationParameters
                {
                    { "contentId", contentItem.ContentId },
                    { "title", contentItem.Title },
                    { "overview", contentItem.Overview },
                    { "backdropUrl", contentItem.BackdropUrl },
                    { "releaseDate", contentItem.ReleaseDate },
                    { "isMovie", contentItem.ContentCategory == ContentMediaType.Movie },
                    { "hasTvSeasons", (contentItem.ContentCategory != ContentMediaType.Video && contentItem.ContentCategory != ContentMediaType.Movie) }
                };
                await NavigationService.NavigateAsync("VodDetailPage", parameters);
            }

        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        private string _error;
        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }

        private ObservableCollection<ContentCollection> _contentGroups;
        public ObservableCollection<ContentCollection> ContentGroups
        {
            get => _contentGroups;
            set => SetProperty(ref _contentGroups, value);
        }

        private AdItemDto _adItem;
        public AdItemDto Ad
        {
            get => _adItem;
            set => SetProperty(ref _adItem, value);
        }

        private readonly ITmdbService _svcTmdb;
        private readonly IAdProvider _adprovider;
        private readonly IDialogService _svcDlg;

        private AppConfigDto _conf;

        public override async void Initialize(INavigationParameters parameters)
        {
            // Each fetch is under IgnoreAllPolicy. If the config is not loaded, _conf stays null,
            // which ItemSelected treats as catch-up disabled.
            await IgnoreAllPolicy.ExecuteAsync(async () => { _conf = await _svcTmdb.GetAppConfig(await GetApiRequestParams()); });

            await IgnoreAllPolicy.ExecuteAsync(async () => { Ad = await _adprovider.GetAd("my_list", await GetApiRequestParams()); });
        }

        public async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Clears any earlier error so a retry starts clean.
                Error = null;
                IsBusy = true;
                var col = new ObservableCollection<ContentCollection>();
                var myList = await _svcTmdb.GetMyList(await GetApiRequestParams());

                // Example: a list with 2 live channels and 3 movies gives a "Live" group of 2
                // followed by an "Ondemand" group of 3; an empty group is left out.
                var live = myList.Where(x => x.ContentCategory == ContentMediaType.LiveVideo);
                if (live.Any())
                {
                    col.Add(new ContentCollection(live.ToArray())
                    {
                        Title = "Live"
                    });
                }

                var onDemand = myList.Where(x => x.ContentCategory != ContentMediaType.LiveVideo);
                if (onDemand.Any())
                {
                    col.Add(new ContentCollection(onDemand.ToArray())
                    {
                        Title = "Ondemand"
                    });
                }

                // An empty list yields an empty collection rather than null, which keeps it
                // distinct from the error case below.
                ContentGroups = col;
            }
            catch (ApiException apiEx)
            {
                // An ApiException shows its own message. This handler must stay above the general
                // one, because C# rejects a catch clause placed after a more general one.
                ContentGroups = null;
                Error = apiEx.Message;
            }
            catch (Exception)
            {
                // Other failures show a localized message, and ContentGroups is null in both error
                // cases.
                ContentGroups = null;
                Error = LocalResource.GetString("ErrorGettingMyListItems");
            }
            finally
            {
                // Runs on success and on every failure path, so the busy indicator always ends.
                IsBusy = false;
            }
        }
    }
}
