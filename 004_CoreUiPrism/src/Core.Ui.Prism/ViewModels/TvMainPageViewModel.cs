/*
 * Drives the TV home page by filling ContentGroups with catalog rows, choosing between on-demand
 * rows fetched from the TMDB service and live sections from the catalog service by the app
 * service's current catalog type. Event subscriptions keep the username and the rows in step with
 * token refresh, login, logout and dialog closing. Selecting an item clears CanNavigate, which
 * disables the selection command until the chosen path ends: live playback, the show detail page,
 * or movie or episode playback. Refreshes and selections both run inside the base class's
 * CombinedPolicy, and IsBusy brackets each refresh.
 */
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Exceptions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Services;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Device = Xamarin.Forms.Device;
using Preferences = Xamarin.Essentials.Preferences;
using Humanizer;

namespace Core.Ui.Prism.ViewModels
{
    public class TvMainPageViewModel : ViewModelBase, IPageLifecycleAware
    {
        #region Fields
        private readonly IEventAggregator _ea;
        private readonly IPageDialogService _dlg;
        private readonly IDialogService _svcDlg;       
        private readonly ITmdbService _svcTmdb;
        
        private string _username;
        private string _progressMsg;
        private bool _showMsg, _isBusy, _isLiveCatalog;
        private Collection<ContentCollection> _contentGroups;
        private bool _canNavigate = true;
        #endregion

        #region Properties
        public string Username { get => _username; set => SetProperty(ref _username, value); }
        public string ProgressMsg { get => _progressMsg; set => SetProperty(ref _progressMsg, value); }
        public bool ShowMsg { get => _showMsg; set => SetProperty(ref _showMsg, value); }
        public ICommand Login { get; }
        public ICommand Logout { get; }
        public ICommand Dismiss { get; }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool IsLiveCatalog { get => _isLiveCatalog; set => SetProperty(ref _isLiveCatalog, value); }
        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }
        public bool CanNavigate { get => _canNavigate; set => SetProperty(ref _canNavigate, value); }
        public DelegateCommand LiveTvCommand { get; }
        public DelegateCommand OndemandCommand { get; }
        public Collection<ContentCollection> ContentGroups { get => _contentGroups; set => SetProperty(ref _contentGroups, value); }
        #endregion

        public TvMainPageViewModel(INavigationService svcNav, 
            IAppService svcApp, 
            ICatalogService svcCatalog,
            IEventAggregator ea, 
            IPageDialogService dlg, 
            ILocalizedResource res,
            IChromeCastService svcChromecast,
            IDialogService svcDlg,
            ITmdbService svcTmdb) : base(svcNav, svcApp, svcCatalog, ea, res, dlg, svcDlg)
        {
            _ea = ea;
            _dlg = dlg;
            _svcDlg = svcDlg;
            _svcTmdb = svcTmdb;

            // The success flag is ignored; a token refresh only rereads the profile and leaves the
            // loaded rows as they are.
            _ea.GetEvent<TokenRefreshedEvent>().Subscribe(
                (success) =>
                {
                    UpdateProfile();
                }, ThreadOption.PublisherThread);

            // The Logout command publishes this event with false, so this handler runs after
            // logout as well as after login and reloads the rows either way.
            _ea.GetEvent<LoginEvent>().Subscribe(async (success) =>
            {
                UpdateProfile();
                await RefreshItems();
            }, ThreadOption.PublisherThread);

            // Clearing ProgressMsg removes the "AcquiringLicense" text that ItemSelectedAsync sets
            // before it starts loading.
            _ea.GetEvent<CloseDialogEvent>().Subscribe(() =>
            {
                ProgressMsg = null;
            }, ThreadOption.PublisherThread);

            Login = new DelegateCommand(async () =>
            {
                await NavigationService.NavigateAsync("LoginPage");
            });

            Logout = new DelegateCommand(async () =>
            {
                // Sign-out, clearing the name and the event all happen only when the user
                // confirms.
                if (await _dlg.DisplayAlertAsync(AppResources.Confirm,
                    AppResources.ConfirmLogout, AppResources.Yes, AppResources.No))
                {
                    await SignOut();
                    Username = null;

                    // This instance's own LoginEvent subscription receives the event, so
                    // UpdateProfile and RefreshItems run again right after sign-out.
                    _ea.GetEvent<LoginEvent>().Publish(false);
                }
            });

            Dismiss = new DelegateCommand(() =>
            {
                // Any stored value is enough, because the constructor only checks ContainsKey;
                // once set, the disclaimer stays hidden on every later launch.
                Preferences.Set(AppConstants.DisableDisclaimerPrefKey, 1);
                ShowMsg = false;
            });

            // ObservesCanExecute raises CanExecuteChanged whenever CanNavigate changes, so bound
            // views disable selection while a selection is being handled.
            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelectedAsync)
                .ObservesCanExecute(() => CanNavigate);

            OndemandCommand = new DelegateCommand(async () =>
            {
                // Returning early keeps a second tap on the active tab from reloading the same
                // catalog.
                if (SvcApp.CurrentCatalogType is CatalogType.Ondemand) return;
                SvcApp.CurrentCatalogType = CatalogType.Ondemand;
                await RefreshItems();
            });

            LiveTvCommand = new DelegateCommand(async () =>
            {
                if (SvcApp.CurrentCatalogType is CatalogType.LiveTv) return;
                SvcApp.CurrentCatalogType = CatalogType.LiveTv;
                await RefreshItems();
            });

            //show disclaimer message at first launch
            ShowMsg = !Preferences.ContainsKey(AppConstants.DisableDisclaimerPrefKey);
        }

        private async Task RefreshOndemandItems()
        {
            var requestParams = await GetApiRequestParams();

            // The array order sets the row order on the page; the indexes read below depend on it.
            var colTasks = new[]
            {
                _svcTmdb.GetLatestPublished(requestParams, 1, "w342", "w780"),
                _svcTmdb.GetLatestMovies(requestParams, 1, "w342", "w780"),
                _svcTmdb.GetLatestTvShows(requestParams, 1, "w342", "w780"),
                _svcTmdb.GetOldestTvShows(requestParams, 1, "w342", "w780")
            };

            //load them all simultaneously
            await Task.WhenAll(colTasks);

            // After WhenAll every task has finished, so these awaits return the results at once.
            var newArrivals = await colTasks[0];
            var latestMovies = await colTasks[1];
            var latestShows = await colTasks[2];
            var oldShows = await colTasks[3];

            // ContentGroups is replaced as one new collection on the main thread, so bindings see
            // a single change instead of four separate additions.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                ContentGroups = new Collection<ContentCollection>(new[]
                {
                    newArrivals, latestMovies, latestShows, oldShows
                });
            });
        }

        private async Task RefreshLiveItems()
        {
            var paginationParams = await GetApiRequestParams();

            var catalog = await SvcCatalog.FetchCatalog(CatalogType.LiveTv, await GetApiRequestParams());
            var collections = new List<ContentCollection>();
            // The first section is converted before NextSection is called, so every fetched
            // catalog yields at least one row; a catalog with three sections gives three rows,
            // each titled with its section name.
            do
            {
                // Only these five fields are copied; Overview, BackdropUrl and ReleaseDate stay
                // unset on live items, and ItemSelectedAsync only reads those fields for TV
                // series.
                var contentItems = catalog.ContentItems.Select(x => new CatalogItem
                {
                    ContentId = x.ContentId,
                    Title = x.Title,
                    HighlightText = x.TagHighlight,
                    ThumbUrl = x.ThumbUrl,
                    ContentCategory = x.ContentMediaType
                }).ToList();

                collections.Add(new ContentCollection(contentItems) { Title = catalog.CurrentSectionName });
            } while (catalog.NextSection());

            ContentGroups = new Collection<ContentCollection>(collections);
        }

        private async Task RefreshItems()
        {
            IsBusy = true;
            // IsLiveCatalog is set from the same catalog type that chooses the branch below,
            // before the load starts.
            IsLiveCatalog = SvcApp.CurrentCatalogType is CatalogType.LiveTv;

            // Both catalog branches run inside the base class's CombinedPolicy.
            await CombinedPolicy.ExecuteAsync(async () =>
            {
                if (SvcApp.CurrentCatalogType is CatalogType.LiveTv)
                {
                    await RefreshLiveItems();
                }
                else
                {
                    await RefreshOndemandItems();
                }
            });

            IsBusy = false;
        }

        /// <summary>
        /// Content loads only when nothing has been loaded yet, so returning to a page that already
        /// has rows keeps them.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (ContentGroups == null) await RefreshItems();
        }

        /// <summary>
        /// The profile is reread on every appearance, which picks up a sign-in made on the login
        /// page.
        /// </summary>
        public void OnAppearing()
        {
            UpdateProfile();
        }

        public void OnDisappearing()
        {
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Local exception handler")]
        protected async void ItemSelectedAsync(CatalogItem contentItem)
        {
            // Clearing CanNavigate disables ItemSelectedCommand, so a second tap cannot start
            // another navigation while this one is running.
            CanNavigate = false;
            ProgressMsg = LocalResource.GetString("AcquiringLicense");

            await CombinedPolicy.ExecuteAsync(async () =>
            {
                // Live videos play straight from the catalog's media object, TV series open a
                // detail page, and every other category is resolved through TMDB detail first.
                if (contentItem.ContentCategory is ContentMediaType.LiveVideo)
                {
                    var mediaObject = await SvcCatalog.GetMediaObject(contentItem.ContentId, await GetApiRequestParams());
                    await NavigateToVideoPlayer(contentItem.ContentId, contentItem.Title, mediaObject);
                }
                else if (contentItem.ContentCategory is ContentMediaType.TvSeries)
                {
                    // These key names must match the ones the detail page reads from its
                    // navigation parameters.
                    var navParams = new NavigationParameters
                    {
                        {"showId", contentItem.ContentId },
                        {"showName", contentItem.Title },
                        {"overview", contentItem.Overview },
                        {"backdropUrl", contentItem.BackdropUrl },
                        {"releaseDate", contentItem.ReleaseDate }
                    };

                    await NavigationService.NavigateAsync("ShowDetailForTvPage", navParams);
                }
                else
                {
                    // Movies use the movie detail call; any other category that reaches this
                    // branch is treated as a TV show.
                    VodItemDetail vodDetail;
                    if (contentItem.ContentCategory is ContentMediaType.Movie)
                        vodDetail = await _svcTmdb.GetMovieDetail(contentItem.ContentId, await GetApiRequestParams());
                    else
                        vodDetail = await _svcTmdb.GetTvShowDetail(contentItem.ContentId, await GetApiRequestParams());

                    // The media object is looked up by the detail's ContentId, not by the selected
                    // item's id.
                    var mediaObject = await SvcCatalog.GetMediaObject(vodDetail.ContentId, await GetApiRequestParams());
                    // Unlike the live branch, this call passes false as a fourth argument to
                    // NavigateToVideoPlayer.
                    await NavigateToVideoPlayer(vodDetail.ContentId, contentItem.Title, mediaObject, false);
                }
            });

            CanNavigate = true;
        }

        private void UpdateProfile()
        {
            var profile = SvcApp.GetProfile();
            // When GetProfile returns null, Username becomes null, which is the signed-out state
            // that Logout also leaves.
            Username = profile?.Name;

            // SetUserType comes from the base class and runs after every profile update.
            SetUserType();
        }
    }
}
