/*
 * Drives the detail screen for a live channel that offers catch-up TV. The channel's id, title,
 * overview and logo arrive as navigation parameters through the AutoInitialize attributes.
 * Initialize then loads an ad, checks whether the channel is in the signed-in user's list, loads
 * the channel's catch-up shows and finally preloads the channel's media. Play uses that preloaded
 * media when it is there and otherwise fetches it on demand. The My List command toggles list
 * membership and reports the result with a toast.
 */
using Core.Domain;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Business.Dto;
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
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace Core.Ui.Prism.ViewModels
{
    public class LiveDetailPageViewModel : ViewModelBase, IAutoInitialize
    {
        public LiveDetailPageViewModel(
            INavigationService navigationService,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            ILocalizedResource localResource,
            ITmdbService svcTmdb,
            IPlatformService svcPlatform,
            IPageDialogService dlg,
            IAdProvider adProvider,
            IDialogService svcDlg) : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            _svcTmdb = svcTmdb;
            _svcPlatform = svcPlatform;
            _dlg = dlg;
            _adProvider = adProvider;
            _svcDlg = svcDlg;
            // Starts as an empty collection so the bound list has a value before Initialize
            // replaces it with the channel's catch-up shows.
            CollectionItems = new ContentCollection(new List<CatalogItem>());
            GoBack = new DelegateCommand(async () => await NavigationService.GoBackAsync());

            MessageUsCommand = new DelegateCommand(async () => await MessageUs());
            Play = new DelegateCommand(async () => await CombinedPolicy.ExecuteAsync(async () =>
            {
                // Takes the media that Initialize preloaded for ContentId when it is available,
                // which skips the fetch and its progress dialog.
                var (media, mediaFlag) = SvcCatalog.GetPreloadedMedia(ContentId);
                if (media == null)
                {
                    // The progress dialog appears only on this path, when nothing was preloaded
                    // and the media object must be fetched now.
                    _svcDlg.ShowProgress(LocalResource.GetString("AcquiringLicense"));
                    (media, mediaFlag) = await SvcCatalog.GetMediaObjectV3(ContentId, await GetApiRequestParams(), false);
                }
                await NavigateToVideoPlayer(ContentId, Title, media, true, mediaFlag, true);
            }));

            // Related items are catch-up shows; they open on the VOD detail page flagged as
            // YouTube content, never as a movie and with no TV seasons.
            RelatedItemSelected = new DelegateCommand<CatalogItem>(async (contentItem) =>
            {
                var parameters = new NavigationParameters
                    {
                        { "contentId", contentItem.ContentId },
                        { "title", contentItem.Title },
                        { "overview", contentItem.Overview },
                        { "backdropUrl", contentItem.BackdropUrl },
                        { "releaseDate", contentItem.ReleaseDate },
                        { "isMovie", false },
                        { "hasTvSeasons", false },
                        { "isYoutube", true }
                    };
                await NavigationService.NavigateAsync("VodDetailPage", parameters);
            });
            MyListCommand = new DelegateCommand(async () =>
            {
                // Without a profile the user is offered sign-in, and accepting opens the login
                // page; in both cases the list is left unchanged.
                if (SvcApp.GetProfile() == null)
                {
                    if (await _dlg.DisplayAlertAsync(LocalResource.GetString("NeedLogin"), LocalResource.GetString("FeatureRequiresSignin"), AppResources.SignIn, AppResources.Cancel))
                    {
                        await NavigationService.NavigateAsync("LoginPage");
                    }
                    return;
                }
                try
                {
                    // AddedToMyList decides which way the toggle goes, so it depends on the
                    // membership state loaded in Initialize.
                    if (!AddedToMyList)
                    {
                        await _svcTmdb.AddToMyList("Live", ContentId, await GetApiRequestParams());
                        AddedToMyList = true;
                    }
                    else
                    {
                        await _svcTmdb.RemoveFromMyList("Live", ContentId, await GetApiRequestParams());
                        // After removal the item is looked up again and the flag follows that
                        // result, so if the item is still returned the flag stays true and the
                        // toast reports it as added.
                        var item = await _svcTmdb.GetMyListItem(ContentId, await GetApiRequestParams());
                        AddedToMyList = item != null;
                    }
                    _svcPlatform.ShowToast(AddedToMyList ? LocalResource.GetString("AddedToMyList") : LocalResource.GetString("RemovedFromMyList"));
                }
                catch (Exception)
                {
                    // The flag keeps its previous value here, because both assignments come after
                    // the calls that can throw.
                    _svcPlatform.ShowToast(LocalResource.GetString("SorryCouldntUpdateYourList"));
                }
            });
        }

        public ICommand GoBack { get; }
        public ICommand Play { get; }

        public ICommand MyListCommand { get; }

        public ICommand MessageUsCommand { get; }

        public DelegateCommand<CatalogItem> RelatedItemSelected { get; }

        /// <summary>
        /// Filled from the "contentId" navigation parameter, which the live TV and My List pages
        /// set when they open this page.
        /// </summary>
        [AutoInitialize("contentId")]
        public string ContentId { get; set; }

        private bool _addedToMyList;
        public bool AddedToMyList
        {
            get => _addedToMyList;
            set => SetProperty(ref _addedToMyList, value);
        }

        private string _title;
        [AutoInitialize("title")]
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _overview;
        [AutoInitialize("overview")]
        public string Overview
        {
            get => _overview;
            set => SetProperty(ref _overview, value);
        }

        private string _logoUrl;
        [AutoInitialize("logoUrl")]
        public string LogoUrl
        {
            get => _logoUrl;
            set => SetProperty(ref _logoUrl, value);
        }

        private AdItemDto _adItem;
        public AdItemDto Ad
        {
            get => _adItem;
            set => SetProperty(ref _adItem, value);
        }

        private ContentCollection _colItems;

        public ContentCollection CollectionItems
        {
            get => _colItems;
            set => SetProperty(ref _colItems, value);
        }

        private readonly ITmdbService _svcTmdb;
        private readonly IAdProvider _adProvider;
        private readonly IPlatformService _svcPlatform;
        private readonly IPageDialogService _dlg;
        private readonly IDialogService _svcDlg;

        public override async void Initialize(INavigationParameters parameters)
        {
            // Title has already been filled from the "title" parameter, so the view name carries
            // the channel title.
            GoogleAnalyticsService.SendView("Catalog-Live-Detail-" + Title);
            // Without a connection none of the later steps run: no ad, no list state, no catch-up
            // shows and no preload.
            if (!await CheckInternet()) return;
            
            await IgnoreAllPolicy.ExecuteAsync(async () => { Ad = await _adProvider.GetAd("live_detail", await GetApiRequestParams()); });

            await IgnoreAllPolicy.ExecuteAsync(async () => 
            {
                // Membership is checked only while the access token is unexpired; otherwise
                // AddedToMyList keeps its current value, which is false on a fresh view model.
                if (!SvcApp.HasAccessTokenExpired())
                {
                    var myList = await _svcTmdb.GetMyList(await GetApiRequestParams());
                    AddedToMyList = myList.Any(x => x.ContentId == ContentId);
                }
            });
            
            // The catch-up shows run under CombinedPolicy, while the ad, list and preload steps
            // use IgnoreAllPolicy.
            await CombinedPolicy.ExecuteAsync(async () => { CollectionItems = await _svcTmdb.GetCatchupTvShows(ContentId, await GetApiRequestParams()); });

            // Preloading comes last so that a later Play can take the media from GetPreloadedMedia
            // instead of fetching it behind a progress dialog.
            await IgnoreAllPolicy.ExecuteAsync(async () => await SvcCatalog.PreloadMediaObject(ContentId, await GetApiRequestParams()));
        }
    }
}
