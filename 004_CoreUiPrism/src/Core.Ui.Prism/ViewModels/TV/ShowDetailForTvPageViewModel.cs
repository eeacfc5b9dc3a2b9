/*
 * Backs a TV show detail page. Prism's auto-initialization copies the show id, name, release date,
 * overview and backdrop URL from navigation parameters into properties. Initialize then uses
 * ShowId to load the show's detail and episodes from ITmdbService. It overwrites the release date
 * and overview with the loaded values and builds ReleaseInfo, CastLine and CrewLine from localized
 * format strings. Selecting an episode through ItemSelectedCommand fetches its media object from
 * the catalog and hands it to the base class's video-player navigation, and both paths run inside
 * CombinedPolicy.
 */
using Core.Domain;
using Core.Ui.Prism.Business;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using Prism.Services.Dialogs;

namespace Core.Ui.Prism.ViewModels.TV
{
    public class ShowDetailForTvPageViewModel : ViewModelBase, IAutoInitialize, IVodDetailViewModel
    {
        private readonly ITmdbService _svcTmdb;
        private readonly IDialogService _svcDlg;

        public ShowDetailForTvPageViewModel(
            INavigationService navigationService,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            ILocalizedResource localResource,
            IPageDialogService dlg,
            IDialogService svcDlg,
            ITmdbService svcTmdb)
            : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            _svcTmdb = svcTmdb;
            _svcDlg = svcDlg;

            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelectedAsync);
        }

        /// <summary>
        /// Runs for ItemSelectedCommand. The license progress dialog is shown before the lookup,
        /// then the media object is fetched by the item's ContentId and passed with its title to
        /// NavigateToVideoPlayer. The flags here are false, true, false, whereas the VOD detail
        /// page passes false, false, true.
        /// </summary>
        protected async void ItemSelectedAsync(CatalogItem contentItem)
        {
            _svcDlg.ShowProgress(LocalResource.GetString("AcquiringLicense"));
            await CombinedPolicy.ExecuteAsync(async () =>
            {
                var mediaObject = await SvcCatalog.GetMediaObject(contentItem.ContentId, await GetApiRequestParams());
                await NavigateToVideoPlayer(contentItem.ContentId, contentItem.Title, mediaObject, false, true, false);
            });
        }

        /// <summary>
        /// Filled from the "showId" navigation parameter. Initialize passes it to both ITmdbService
        /// calls, so it has to arrive with the navigation.
        /// </summary>
        [AutoInitialize("showId")]
        public string ShowId { get; set; }

        private string _showName;
        [AutoInitialize("showName")]
        public string ShowName
        {
            get => _showName;
            set => SetProperty(ref _showName, value);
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

        /// <summary>
        /// Unlike the properties above, ReleaseInfo, CastLine and CrewLine come from no navigation
        /// parameter and are set only by Initialize.
        /// </summary>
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

        private string _backdropUrl;
        [AutoInitialize("backdropUrl")]
        public string BackdropUrl
        {
            get => _backdropUrl;
            set => SetProperty(ref _backdropUrl, value);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            IsBusy = true;
            await CombinedPolicy.ExecuteAsync(async () =>
            {
                var showDetail = await _svcTmdb.GetTvShowDetail(ShowId, await GetApiRequestParams());

                ReleaseDate = showDetail.FirstAirDate;
                Overview = showDetail.Overview;
                // Exactly one season picks the fixed OneSeason text. Any other count, including 0,
                // formats MultipleSeasons with the number. So a show first aired in 2019 with 3
                // seasons gets ReleaseInfo of 2019, three spaces, then that text filled with 3.
                var noOfSeasons = showDetail.NoOfSeasons == 1 ? LocalResource.GetString("OneSeason") : string.Format(LocalResource.GetString("MultipleSeasons"), showDetail.NoOfSeasons);
                ReleaseInfo = $"{ReleaseDate.Year}   {noOfSeasons}";

                TvEpisodes = await _svcTmdb.GetTvShowEpisodes(ShowId, 1, await GetApiRequestParams());

                if (!string.IsNullOrEmpty(showDetail.Starring))
                {
                    CastLine = string.Format(LocalResource.GetString("Starring"), showDetail.Starring);
                }

                // Creator wins over Director. When both are empty, CrewLine keeps whatever it
                // held, and the same applies to CastLine above when Starring is empty.
                if (!string.IsNullOrEmpty(showDetail.Creator))
                {
                    CrewLine = string.Format(LocalResource.GetString("Creators"), showDetail.Creator);
                }
                else if (!string.IsNullOrEmpty(showDetail.Director))
                {
                    CrewLine = string.Format(LocalResource.GetString("Director"), showDetail.Director);
                }
            });
            IsBusy = false;
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        private ContentCollection _tvEpisodes;
        public ContentCollection TvEpisodes
        {
            get => _tvEpisodes;
            set => SetProperty(ref _tvEpisodes, value);
        }

        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }
    }
}
