/*
 * Runs the radio catalog screen: it lists stations grouped by catalog section and plays the
 * selected one through the streaming player. The catalog is shown twice, first from the cached
 * copy and then from the server, each pass rebuilding the groups and optionally inserting one
 * banner ad row. Selecting a station resolves its media object and starts playback; player
 * callbacks registered in the constructor then update the status message, play/pause label and
 * error text. Playback failures clear the cached media for that station and are reported to App
 * Center Crashes, and leaving the page stops the player.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Domain;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Services;
using Core.Ui.Prism.Views.Controls;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;
using Prism.Services.Dialogs;
using Polly;

namespace Core.Ui.Prism.ViewModels
{
    public class RadioPageViewModel : ViewModelBase, IInitialize
    {
        private readonly IPageDialogService _dlg;
        private readonly IDialogService _svcDlg;
        private readonly IStreamingPlayer _player;
        private readonly IPlatformService _svcPlatform;

        /// <summary>
        /// Id of the station currently selected for playback; it blocks re-selecting the same
        /// station and is reset to null on failure so the same station can be tried again.
        /// </summary>
        private string _contentId;
        private MediaPlayerControl.PlayerState _playerState;
        private string _btnPlayPauseLabel;
        private string _msg;
        private string _msgErr;
        private string _playerChannel;
        private ObservableCollection<ContentCollection> _contentGroups;
        private bool _showContents;

        public RadioPageViewModel(INavigationService svcNav, IAppService svcApp, ICatalogService svcCatalog,
            IEventAggregator ea, IPageDialogService dlg, IDialogService svcDlg, IStreamingPlayer player, ILocalizedResource res
            , IPlatformService svcPlatform)
            : base(svcNav, svcApp, svcCatalog, ea, res, dlg, svcDlg)
        {
            _dlg = dlg;
            _svcDlg = svcDlg;
            _player = player;
            _svcPlatform = svcPlatform;

            ItemSelectedCommand = new DelegateCommand<CatalogItem>(ItemSelected);

            OnAdLoaded = new DelegateCommand(() =>
            {
                ShowContents = true;
            });

            // Subscribe to player events
            _player.OnPlayerStateChanged = new DelegateCommand<MediaPlayerControl.PlayerState?>(st =>
            {
                // A null state falls back to the enum's default value; only Opening shows a
                // message (for example "Opening..."), every other state clears it.
                _playerState = st.GetValueOrDefault();

                PlayerMessage = st switch
                {
                    MediaPlayerControl.PlayerState.Opening => $"{st}...",
                    MediaPlayerControl.PlayerState.Playing => "",
                    _ => ""
                };
                // The label shows the stop glyph while playing and the play glyph in every other
                // state.
                PlayPauseLabel = st == MediaPlayerControl.PlayerState.Playing ? "■" : "▶";
            });
            _player.OnError = new DelegateCommand<PlaybackException>(e =>
            {
                PlayerMessage = "";
                ErrorMsg = e.DisplayError;
                // Set cache invalid so the next attempt fetches an updated URL
                SvcCatalog.ClearCachedMedia(_contentId);

                // The content id is read before it is cleared below so the report names the
                // failing station.
                Crashes.TrackError(e, new Dictionary<string, string>
                {
                    {"ContentId", _contentId},
                    {"PlaybackError", e.InternalError},
                    {"DisplayError", e.DisplayError}
                });
                // Clearing the id lets the user select the same station again to retry, which
                // fetches a new URL because the cache entry was invalidated above.
                _contentId = null;
            });

            // Command for play-pause button
            PlayPauseCommand = new DelegateCommand(() =>
            {
                // The toggle relies on the last state reported by the player callback, not on
                // querying the player.
                if (_playerState == MediaPlayerControl.PlayerState.Playing)
                    _player.Pause();
                else
                    _player.Play();
            });
        }

        public DelegateCommand PlayPauseCommand { get; }

        public string PlayPauseLabel
        {
            get => _btnPlayPauseLabel;
            set => SetProperty(ref _btnPlayPauseLabel, value);
        }

        public string PlayerMessage
        {
            get => _msg;
            set => SetProperty(ref _msg, value);
        }

        public string ErrorMsg
        {
            get => _msgErr;
            set => SetProperty(ref _msgErr, value);
        }

        public string PlayerChannel
        {
            get => _playerChannel;
            set => SetProperty(ref _playerChannel, value);
        }

        public DelegateCommand<CatalogItem> ItemSelectedCommand { get; }

        public ObservableCollection<ContentCollection> ContentGroups
        {
            get => _contentGroups;
            set => SetProperty(ref _contentGroups, value);
        }

        public ICommand OnAdLoaded { get; }

        public bool ShowContents
        {
            get => _showContents;
            set => SetProperty(ref _showContents, value);
        }

        private async void ItemSelected(CatalogItem contentItem)
        {
            // Tapping the station that is already selected does nothing, so playback is not
            // restarted.
            if (contentItem.ContentId == _contentId) return;

            _contentId = contentItem.ContentId;

            ErrorMsg = "";
            PlayerMessage = "";
            PlayerChannel = contentItem.Title;

            // Start radio
            try
            {
                MediaObject mediaObject = await SvcCatalog.GetMediaObject(contentItem.ContentId,
                    await GetApiRequestParams());
                _player.StartMedia(mediaObject.MediaUrl
                    ,mediaObject.MimeType.GetDescription(), mediaObject.PlayerUserAgent, contentItem.Title);
            }
            catch (System.Exception)
            {
                // On any failure the channel label and selection are reset so the station can be
                // chosen again.
                PlayerChannel = null;
                _contentId = null;
                _svcPlatform.ShowToast("Error retrieving media. Check internet connection.");
            }
        }

        private async Task RefreshCatalogItems()
        {
            // First from cache
            Catalog cat = await SvcCatalog.FetchCatalog(CatalogType.Radio, await GetApiRequestParams(), true);
            // The cached catalog is shown first so the list appears quickly, then replaced by the
            // server result; a null catalog from either call leaves the current groups unchanged.
            UpdateUi(cat);

            // Fetch from server for updates
            cat = await SvcCatalog.FetchCatalog(CatalogType.Radio, await GetApiRequestParams(), false);
            UpdateUi(cat);
        }

        private void UpdateUi(Catalog cat)
        {
            if (cat == null) return;
            var contentList = new List<ContentCollection>();
            ContentCollection adItem = null;
            // Default slot for the ad row, used if no banner ad is found in any section.
            int adIndex = 1;
            // The do-while processes the current section before advancing, so the first section is
            // always read and NextSection returning false ends the walk.
            do
            {
                List<CatalogItem> items = cat.ContentItems.Select(x => new CatalogItem
                {
                    ContentId = x.ContentId,
                    Title = x.Title,
                    HighlightText = x.TagHighlight,
                    ThumbUrl = x.ThumbUrl,
                    ContentCategory = x.ContentMediaType
                }).ToList();
                contentList.Add(new ContentCollection(items) { Title = cat.CurrentSectionName });

                // Only banner ads create an ad row; if several sections carry one, the last
                // section's ad and placement index win.
                if (cat.CurrentPage.Ad != null &&
                    cat.CurrentPage.Ad.Type == AdType.Banner)
                {
                    adIndex = cat.CurrentPage.Ad.PlacementIndex;
                    ContentCollectionAdType adCollType;
                    switch (cat.CurrentPage.Ad.Type)
                    {
                        case AdType.Banner:
                            adCollType = ContentCollectionAdType.Banner;
                            break;
                        case AdType.Medium:
                            adCollType = ContentCollectionAdType.Native;
                            break;
                        default:
                            adCollType = ContentCollectionAdType.Banner;
                            break;
                    }

                    AdSize adSize;
                    switch (cat.CurrentPage.Ad.Type)
                    {
                        case AdType.Banner:
                            adSize = AdSize.Banner;
                            break;
                        case AdType.Medium:
                            adSize = AdSize.Medium;
                            break;
                        default:
                            adSize = AdSize.Medium;
                            break;
                    }
                    adItem = new ContentCollection(adCollType, adSize, cat.CurrentPage.Ad.PublisherId
                        , cat.CurrentPage.Ad.PlacementId, OnAdLoaded);
                }
            } while (cat.NextSection());

            // The ad row goes at its placement index when that lies inside the list, otherwise at
            // position 1; with 3 sections and placement 5 it lands at 1. Without an ad the
            // contents show at once; with one they stay hidden until OnAdLoaded fires.
            if (adItem != null) contentList.Insert(adIndex < contentList.Count ? adIndex : 1, adItem);
            else ShowContents = true;
            ContentGroups = new ObservableCollection<ContentCollection>(contentList);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            SvcApp.CurrentCatalogType = CatalogType.Radio;
            GoogleAnalytics.GoogleAnalyticsService.SendView("Catalog-Radio");
            // Loads only when no groups exist yet, so returning to an already filled page does not
            // refetch.
            if (ContentGroups == null)
            {
                await CombinedPolicy.ExecuteAsync(RefreshCatalogItems);
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Leaving the page always stops playback, so radio does not keep playing on other
            // screens.
            _player.Stop();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // A "retry" parameter re-runs initialization, which reloads only if no groups were
            // loaded.
            if (parameters.ContainsKey("retry"))
            {
                Initialize(parameters);
            }
        }
    }
}
