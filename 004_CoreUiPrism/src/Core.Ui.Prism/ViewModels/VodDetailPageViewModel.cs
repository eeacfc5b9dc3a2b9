/*
 * Drives the detail page for a movie, TV show or video. Navigation parameters fill the id, title,
 * dates, flags and backdrop, and Initialize then loads an ad, the user's My List state and,
 * through RefreshPage, the full detail plus a list of episodes or related titles. RefreshPage also
 * decides _mediaContentId, which Initialize preloads afterwards. The Play command uses that id,
 * casting when Chromecast is connected and otherwise playing preloaded media or fetching it. Other
 * commands toggle My List, rate the title, switch the shown collection between episodes and
 * related titles, and navigate back, home or to another detail page.
 */
using System;
namespace Core.Ui.Prism.ViewModels
{
    using Polly;
    using global::Prism.AppModel;
    using global::Prism.Commands;
    using global::Prism.Events;
    using global::Prism.Navigation;
    using global::Prism.Services;
    using global::Prism.Services.Dialogs;
    using System.Windows.Input;
    using Core.Domain;
    using Core.Domain.Models;
    using Core.Ui.Prism.Business;
    using Core.Ui.Prism.Business.Dto;
    using Core.Ui.Prism.Localization;
    using Core.Ui.Prism.Services;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Linq;

    public class VodDetailPageViewModel : ViewModelWithCastPlay, IAutoInitialize, IVodDetailViewModel
    {
        private readonly IEventAggregator _ea;
        private readonly IPageDialogService _dlg;

        private readonly ITmdbService _svcTmdb;
        private readonly IDialogService _svcDlg;
        private readonly IAdProvider _adProvider;
        private IPlatformService _svcPlatform;

        /// <summary>
        /// _mediaContentId is the id that Play and the preload use. RefreshPage sets it from the
        /// loaded detail and, for shows with seasons, replaces it with the first episode's id.
        /// </summary>
        private string _mediaContentId;
        /// <summary>
        /// _tvEpisodes is loaded only by RefreshPage for shows with seasons, and _relatedItems only
        /// on the first MoreLikeThisCommand. EpisodesCommand and MoreLikeThisCommand swap
        /// CollectionItems between them.
        /// </summary>
        private ContentCollection _tvEpisodes;
        private ContentCollection _relatedItems;

        public VodDetailPageViewModel(
            INavigationService navigationService,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            IPageDialogService dlg,
            ITmdbService svcTmdb,
            ILocalizedResource res,
            IChromeCastService chromecast,
            IDialogService dlgSvc,
            IAdProvider adProvider,
            IPlatformService svcPlatform,
            IDialogService svcDlg
            )

            : base(navigationService, svcApp, svcCatalog, ea, res, chromecast, dlg, dlgSvc)
        {
            _ea = ea;
            _dlg = dlg;
            _svcTmdb = svcTmdb;
            _adProvider = adProvider;
            _svcPlatform = svcPlatform;
            _svcDlg = svcDlg;

            // -1 leaves no home menu item selected. The entries' order 0, 1, 2 is what
            // GoBackHomeCommand maps to the LiveTvPage, RadioPage and OndemandPage routes, and any
            // other index does nothing.
            HomeMenuSelectedIndex = -1;
            HomeMenuItems = new List<string>
            {
                LocalResource.GetString(StringKeys.LiveTv),
                LocalResource.GetString(StringKeys.Radio),
                LocalResource.GetString(StringKeys.Ondemand),
            };

            GoBack = new DelegateCommand(async () => await NavigationService.GoBackAsync());
            GoBackHomeCommand = new DelegateCommand(() => {
                if (HomeMenuSelectedIndex == 0)
                {
                    NavigationService.NavigateAsync("LiveTvPage");
                }
                else if (HomeMenuSelectedIndex == 1)
                {
                    NavigationService.NavigateAsync("RadioPage");
                }
                else if (HomeMenuSelectedIndex == 2)
                {
                    NavigationService.NavigateAsync("OndemandPage");
                }
            });

            // An episode plays on Chromecast when a session is connected, using the episode's own
            // id, title and backdrop. Otherwise its media object is fetched with the license
            // progress shown first, and the player opens with that episode's id rather than
            // _mediaContentId.
            PlayEpisode = new DelegateCommand<CatalogItem>(async (item) =>
            {
                await CombinedPolicy.ExecuteAsync(async () =>
                {
                    if (Chromecast.IsConnected)
                    {
                        await PlayOnChromecast(item.ContentId, item.Title, item.BackdropUrl);
                    }
                    else
                    {
                        _svcDlg.ShowProgress(LocalResource.GetString("AcquiringLicense"));
                        var mediaObject = await SvcCatalog.GetMediaObject(item.ContentId, await GetApiRequestParams());
                        await NavigateToVideoPlayer(item.ContentId, item.Title, mediaObject, false, false, true);
                    }
                });
            });

            Play = new DelegateCommand(async () =>
            {
                await CombinedPolicy.ExecuteAsync(async () =>
                {
                    if (Chromecast.IsConnected)
                    {
                        await PlayOnChromecast( _mediaContentId, _title, BackdropUrl);
                    }
                    else
                    {
                        (MediaObject, bool) mediaTuple = SvcCatalog.GetPreloadedMedia(_mediaContentId);
                        // The tuple comes from GetPreloadedMedia for _mediaContentId, the id
                        // Initialize asks the catalog to preload. A null first item sends the
                        // request to GetMediaObjectV3, with the progress dialog shown first, and
                        // its result replaces the whole tuple. Only Item1 is passed on to the
                        // player.
                        if (mediaTuple.Item1 == null) 
                        {
                            _svcDlg.ShowProgress(LocalResource.GetString("AcquiringLicense"));
                            mediaTuple = await SvcCatalog.GetMediaObjectV3(_mediaContentId, await GetApiRequestParams());
                        }

                        await NavigateToVideoPlayer(_mediaContentId, _title, mediaTuple.Item1, false, false, true);
                    }
                }
                );
            });

            RelatedItemSelected = new DelegateCommand<CatalogItem>(async (contentItem) =>
            {
                // The keys match this class's AutoInitialize names, so the new VodDetailPage fills
                // its properties from them. A Movie item gives isMovie true and hasTvSeasons
                // false, a Video gives both false, and any other category gives hasTvSeasons true.
                // isYoutube is true for ids starting with "yt_" and null when ContentId is null.
                var navParams = new NavigationParameters
                {
                    { "contentId", contentItem.ContentId },
                    { "title", contentItem.Title},
                    {"overview", contentItem.Overview },
                    { "backdropUrl", contentItem.BackdropUrl},
                    { "releaseDate", contentItem.ReleaseDate},
                    { "isMovie", (contentItem.ContentCategory == ContentMediaType.Movie) },
                    { "hasTvSeasons", (contentItem.ContentCategory != ContentMediaType.Video && (contentItem.ContentCategory != ContentMediaType.Movie)) },
                    { "isYoutube",  (contentItem.ContentId?.StartsWith("yt_") )},
                };
                await NavigationService.NavigateAsync("VodDetailPage", navParams);
            });

            // No fetch happens here. CollectionItems becomes _tvEpisodes as RefreshPage left it,
            // which is null unless the title is a show with seasons.
            EpisodesCommand = new DelegateCommand(() => CollectionItems = _tvEpisodes);
            MoreLikeThisCommand = new DelegateCommand(async () =>
            {
                // Related titles are fetched once and cached for later taps. The list RefreshPage
                // shows at load is not stored in _relatedItems, so the first tap requests it
                // again.
                if (_relatedItems == null)
                {
                    _relatedItems = IsMovie
                        ? await _svcTmdb.GetRelatedMovies(ContentId, await GetApiRequestParams())
                        : await _svcTmdb.GetRelatedTvShows(ContentId, await GetApiRequestParams());
                }
                CollectionItems = _relatedItems;
            });

            MyListCommand = new DelegateCommand(async () =>
            {
                // Without a profile the user is offered sign-in, and choosing it opens LoginPage.
                // Either way the list is not changed.
                if (SvcApp.GetProfile() == null)
                {
                    var result = await _dlg.DisplayAlertAsync(LocalResource.GetString("NeedLogin"), LocalResource.GetString("FeatureRequiresSignin"), AppResources.SignIn, AppResources.Cancel);
                    if (result)
                    {
                        await NavigationService.NavigateAsync("LoginPage");
                    }
                    return;
                }

                try
                {
                    // AddedToMyList flips only after the add or remove call returns. If the call
                    // throws, the flag keeps its old state and only the failure toast shows. The
                    // service receives "Movie" or "Tv" according to IsMovie.
                    if (!AddedToMyList)
                    {
                        await _svcTmdb.AddToMyList(IsMovie ? "Movie" : "Tv", ContentId, await GetApiRequestParams());
                        AddedToMyList = true;
                    }
                    else
                    {
                        await _svcTmdb.RemoveFromMyList(IsMovie ? "Movie" : "Tv", ContentId, await GetApiRequestParams());
                        AddedToMyList = false;
                    }
                    _svcPlatform.ShowToast(AddedToMyList ? LocalResource.GetString("AddedToMyList") : LocalResource.GetString("RemovedFromMyList"));
                }
                catch (Exception)
                {
                    _svcPlatform.ShowToast(LocalResource.GetString("SorryCouldntUpdateYourList"));
                }
            });
            // Like and dislike differ only in the rating sent to RateContent: 10 for like, 0.5 for
            // dislike.
            LikeCommand = new DelegateCommand(async () => await RateContent(10m));
            DislikeCommand = new DelegateCommand(async () => await RateContent(0.5m));

        }
        public ICommand GoBack { get; }

        public ICommand GoBackHomeCommand { get; }

        public ICommand Play { get; }

        public ICommand MoreLikeThisCommand { get; }

        public ICommand EpisodesCommand { get; }

        public ICommand MyListCommand { get; }

        public ICommand LikeCommand { get; }

        public ICommand DislikeCommand { get; }

        public DelegateCommand<CatalogItem> PlayEpisode { get; }

        public DelegateCommand<CatalogItem> RelatedItemSelected { get; }


        /// <summary>
        /// ContentId is the title's own id, used for the detail, related, My List and rating calls.
        /// It can differ from _mediaContentId, the id actually played.
        /// </summary>
        [AutoInitialize("contentId")]
        public string ContentId { get; set; }

        private bool _isBusy;
        public bool IsBusy 
        { 
            get => _isBusy; 
            set => SetProperty(ref _isBusy, value);  
        }

        private bool _addedToMyList;
        public bool AddedToMyList
        {
            get => _addedToMyList;
            set => SetProperty(ref _addedToMyList, value);
        }

        private bool _hasTvSeasons;

        [AutoInitialize("hasTvSeasons")]
        public bool HasTvSeasons
        {
            get => _hasTvSeasons;
            set => SetProperty(ref _hasTvSeasons, value);
        }

        private bool _isMovie;

        [AutoInitialize("isMovie")]
        public bool IsMovie
        {
            get => _isMovie;
            set => SetProperty(ref _isMovie, value);
        }

        private bool _isYoutube;
        [AutoInitialize("isYoutube")]
        public bool IsYoutube
        {
            get => _isYoutube;
            set => SetProperty(ref _isYoutube, value);
        }


        private string _title;
        [AutoInitialize("title")]
        public string Title 
        { 
            get => _title; 
            set => SetProperty(ref _title, value); 
        }

        private DateTime _releaseDate;
        [AutoInitialize("releaseDate")]      
        public DateTime ReleaseDate 
        { 
            get => _releaseDate; 
            set => SetProperty(ref _releaseDate, value); 
        }

        private string _overview;
        [AutoInitialize("overview")]
        public string Overview 
        { 
            get => _overview; 
            set => SetProperty(ref _overview, value); 
        }

        private string _backdropUrl;
        [AutoInitialize("backdropUrl")]
        public string BackdropUrl 
        { 
            get => _backdropUrl; 
            set => SetProperty(ref _backdropUrl, value); 
        }


        private async Task RefreshPage()
        {
            // One detail task type serves both movies and shows, so both branches below share this
            // variable.
            Task<Core.Ui.Prism.Business.VodItemDetail> tskMovieDetail;
            Task<ContentCollection> tskSimilar;
            if (IsMovie)
            {
                // The detail and related requests start together, and WhenAll waits for both
                // before either result is read. A failure in either therefore surfaces here,
                // inside the CombinedPolicy call that Initialize wraps around RefreshPage.
                tskMovieDetail = _svcTmdb.GetMovieDetail(ContentId, await GetApiRequestParams());
                tskSimilar = _svcTmdb.GetRelatedMovies(ContentId, await GetApiRequestParams());
                await Task.WhenAll(tskMovieDetail, tskSimilar);

                var movieDetail = await tskMovieDetail;

                ReleaseDate = movieDetail.ReleaseDate;
                Overview = movieDetail.Overview;
                _mediaContentId = movieDetail.ContentId;

                // Movies show the year through GetNumber and the runtime through ToHumanRuntime.
                // CrewLine is formatted with the director even when that is empty, unlike the show
                // branch below.
                ReleaseInfo = $"{LocalResource.GetNumber(ReleaseDate.Year)}   {movieDetail.Runtime.ToHumanRuntime()}";

                if (!string.IsNullOrEmpty(movieDetail.Starring))
                {
                    CastLine = string.Format(LocalResource.GetString("Starring"), movieDetail.Starring);
                }
                CrewLine = string.Format(LocalResource.GetString("Director"), movieDetail.Director);
                var similarItems = await tskSimilar;
                CollectionItems = new ContentCollection(similarItems);
            }
            else
            {
                tskMovieDetail = _svcTmdb.GetTvShowDetail(ContentId, await GetApiRequestParams());
                tskSimilar = _svcTmdb.GetRelatedTvShows(ContentId, await GetApiRequestParams());
                await Task.WhenAll(tskMovieDetail, tskSimilar);

                var showDetail = await tskMovieDetail;

                ReleaseDate = showDetail.FirstAirDate;
                Overview = showDetail.Overview;
                _mediaContentId = showDetail.ContentId;

                // Shows with seasons list episodes rather than related titles, and their season
                // count takes the place of the runtime.
                if (HasTvSeasons)
                {
                    // With 1 season, ReleaseInfo reads the year, three spaces and the OneSeason
                    // text. With 4 seasons it reads the year and MultipleSeasons formatted with 4.
                    var noOfSeasons = showDetail.NoOfSeasons == 1 ? LocalResource.GetString("OneSeason") : string.Format(LocalResource.GetString("MultipleSeasons"), showDetail.NoOfSeasons);
                    ReleaseInfo = $"{ReleaseDate.Year}   {noOfSeasons}";

                    _tvEpisodes = await _svcTmdb.GetTvShowEpisodes(ContentId, 1, await GetApiRequestParams());
                    CollectionItems = _tvEpisodes;
                    // The first episode becomes the media that Play and the preload use. With no
                    // episodes, _mediaContentId becomes null.
                    _mediaContentId = _tvEpisodes.FirstOrDefault()?.ContentId;
                }
                else
                {
                    ReleaseInfo = $"{ReleaseDate.Year}   {showDetail.Runtime.ToHumanRuntime()}";
                    var similarItems = await tskSimilar;
                    CollectionItems = new ContentCollection(similarItems);
                }

                if (!string.IsNullOrEmpty(showDetail.Starring))
                {
                    CastLine = string.Format(LocalResource.GetString("Starring"), showDetail.Starring);
                }

                // Creator is preferred and Director is the fallback. With neither, CrewLine keeps
                // its previous value.
                if (!string.IsNullOrEmpty(showDetail.Creator))
                {
                    CrewLine = string.Format(LocalResource.GetString("Creators"), showDetail.Creator);
                }
                else if (!string.IsNullOrEmpty(showDetail.Director))
                {
                    CrewLine = string.Format(LocalResource.GetString("Director"), showDetail.Director);
                }
            }
        }

        private string _releaseInfo;
        public string ReleaseInfo
        {
            get => _releaseInfo;
            set => SetProperty(ref _releaseInfo, value);
        }

        private string _castLine;
        public string CastLine
        {
            get => _castLine;
            set => SetProperty(ref _castLine, value);
        }

        private string _crewLine;
        public string CrewLine
        {
            get => _crewLine;
            set => SetProperty(ref _crewLine, value);
        }
        public List<string> HomeMenuItems { get; set; }

        private int _menuSelIdx;
        public int HomeMenuSelectedIndex
        {
            get => _menuSelIdx;
            set => SetProperty(ref _menuSelIdx, value);
        }

        private ContentCollection _colItems;
        public ContentCollection CollectionItems
        {
            get => _colItems;
            set => SetProperty(ref _colItems, value);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // The view is named "Catalog-Vod-Detail-" plus the navigated title and is sent before
            // the connectivity check, so it is recorded even offline.
            GoogleAnalytics.GoogleAnalyticsService.SendView("Catalog-Vod-Detail-" + Title);

            // Without internet nothing loads and IsBusy is never raised, so the page keeps only
            // what navigation parameters supplied.
            if (!await CheckInternet())
            {
                return;
            }

            IsBusy = true;

            // The ad and My List lookups run first, one after the other, each under
            // IgnoreAllPolicy rather than CombinedPolicy.
            await IgnoreAllPolicy.ExecuteAsync(async () => { Ad = await _adProvider.GetAd("vod_detail", await GetApiRequestParams()); });

            await IgnoreAllPolicy.ExecuteAsync(async () =>
            {
                // My List state is read only while the access token is valid. Otherwise
                // AddedToMyList stays at its default of false.
                if (!SvcApp.HasAccessTokenExpired())
                {
                    var myListItem = await _svcTmdb.GetMyListItem(ContentId, await GetApiRequestParams());
                    AddedToMyList = myListItem != null;
                }
            });

            // A year-only ReleaseInfo from the navigated release date shows until RefreshPage
            // replaces it.
            ReleaseInfo = $"{ReleaseDate.Year}";

            await CombinedPolicy.ExecuteAsync(RefreshPage);

            IsBusy = false;

            // Preloading runs after IsBusy is cleared, so the page is usable meanwhile. It needs
            // _mediaContentId from RefreshPage, so it has to stay after that call.
            await IgnoreAllPolicy.ExecuteAsync(async () => await SvcCatalog.PreloadMediaObject(_mediaContentId, await GetApiRequestParams()));
        }

        /// <summary>
        /// Chooses the movie or TV rating call by IsMovie. Any exception shows the error toast in
        /// place of the thanks toast and is not rethrown to the command.
        /// </summary>
        private async Task RateContent(decimal value)
        {
            try
            {
                if (IsMovie)
                {
                    await _svcTmdb.RateMovie(ContentId, value, await GetApiRequestParams());
                }
                else
                {
                    await _svcTmdb.RateTvShow(ContentId, value, await GetApiRequestParams());
                }

                _svcPlatform.ShowToast(LocalResource.GetString("ThanksWeGotThat"));
            }
            catch (Exception)
            {
                _svcPlatform.ShowToast(LocalResource.GetString("ThereWasAnError"));
            }
        }

        private AdItemDto _adItem;
        public AdItemDto Ad
        {
            get => _adItem;
            set => SetProperty(ref _adItem, value);
        }
    }
}
