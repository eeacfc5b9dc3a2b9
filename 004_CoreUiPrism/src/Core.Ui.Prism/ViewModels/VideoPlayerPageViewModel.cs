/*
 * Drives the video player page. Navigation parameters fill its properties through Prism's
 * auto-initialize. If no media URL came with them, the media is fetched from the catalog under a
 * combined policy, which sets the headers, agent, type, ad tag, monetize flag and URLs the player
 * binds to. The player reports messages, state changes and errors back through commands. On ready,
 * playback starts either directly or, when monetized, after an interstitial ad closes. Errors
 * clear the cached media and are tracked; retry reloads the media and sends a resume through
 * SendPlayerCommand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Domain;
using Core.Domain.Extensions;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Services;
using Core.Ui.Prism.Views.Controls;
using GoogleAnalytics;
using Microsoft.AppCenter.Crashes;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels
{
    public class VideoPlayerPageViewModel : ViewModelBase, IAutoInitialize
    {
        private readonly IPlatformService _svcPlatform;
        private readonly IInterstitialAdLoader _adLoader;
        private readonly IAdProvider _adProvider;

        private string _playerAgent, _referrer, _customHeader, _mediaUrl, _mediaType, _vastTag, _webPlayUrl;
        private string _errorMsg, _playerMessage;
        private bool _isLive, _showRetry, _showPipIcon;
        private ICommand _sendPlayerCommand;

        public VideoPlayerPageViewModel(INavigationService navigationService, IAppService svcApp, ICatalogService svcCatalog,
            IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg, IDialogService svcDlg,
            IPlatformService svcPlatform, IInterstitialAdLoader adLoader, IAdProvider adProvider)
            : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            _svcPlatform = svcPlatform;
            _adLoader = adLoader;
            _adProvider = adProvider;

            OnPlayerMessage = new DelegateCommand<string>(msg => PlayerMessage = msg);

            OnPlayerStateChanged = new DelegateCommand<MediaPlayerControl.PlayerState?>(st =>
            {
                // Only Opening and Buffering show a message, for example "Buffering...". Any other
                // state, null included, clears it.
                PlayerMessage = st switch
                {
                    MediaPlayerControl.PlayerState.Opening => $"{st}...",
                    MediaPlayerControl.PlayerState.Buffering => $"{st}...",
                    _ => ""
                };

                if (st == MediaPlayerControl.PlayerState.Ready)
                {
                    // Monetize is nullable, and only true shows the interstitial. Play then runs
                    // from the ad's close callback, whatever the callback's argument is.
                    if (Monetize == true)
                    {
                        _adLoader.DisplayAd(closed => Play());
                    }
                    else
                    {
                        Play();
                    }
                }
            });

            OnPlayerError = new DelegateCommand<PlaybackException>(e =>
            {
                // Errors marked as auto-recovering are ignored entirely: there is no message, no
                // cache clear and no tracking.
                if (e.AutoRecover) return;

                PlayerMessage = "";
                // DisplayError, when set, takes precedence over the exception text.
                ErrorMsg = e.DisplayError ?? e.Message;
                // Set cache invalid so the next attempt fetches an updated URL
                SvcCatalog.ClearCachedMedia(ContentId);

                Crashes.TrackError(e, new Dictionary<string, string>
                {
                    {"ContentId", ContentId},
                    {"PlaybackError", e.InternalError},
                    {"DisplayError", e.DisplayError}
                });
            });

            // ErrorMsg is cleared first. The resume command is sent only after the reload
            // finishes, and it is skipped while SendPlayerCommand is null.
            RetryPlaybackCommand = new DelegateCommand(async () =>
            {
                ErrorMsg = null;
                await LoadMedia();
                SendPlayerCommand?.Execute(MediaPlayerControl.PlayerCommand.ResumePlayer);
            });

            PlayOnWebCommand = new DelegateCommand(async () => await Browser.OpenAsync(WebPlayUrl));

            EnterPipModeCommand = new DelegateCommand(() => _svcPlatform.EnterPipMode());
            // Computed once, at construction, from the platform service.
            ShowPipIcon = _svcPlatform.IsPipModeSupported();
        }

        /// <summary>
        /// Each AutoInitialize property takes the navigation parameter with the given key. Note
        /// that ShowRetry reads "retryOnError" and WebPlayUrl reads "webUrl".
        /// </summary>
        [AutoInitialize("contentId")]
        public string ContentId { get; set; }

        [AutoInitialize("title")]
        public string Title { get; set; }

        [AutoInitialize("monetize")]
        public bool? Monetize { get; set; }

        [AutoInitialize("retryOnError")]
        public bool ShowRetry { get => _showRetry; set => SetProperty(ref _showRetry, value); }

        [AutoInitialize("isLive")]
        public bool IsLive { get => _isLive; set => SetProperty(ref _isLive, value); }

        [AutoInitialize("mediaType")]
        public string MediaType { get => _mediaType; set => SetProperty(ref _mediaType, value); }

        [AutoInitialize("playerAgent")]
        public string PlayerAgent { get => _playerAgent; set => SetProperty(ref _playerAgent, value); }

        [AutoInitialize("referrer")]
        public string Referrer { get => _referrer; set => SetProperty(ref _referrer, value); }

        [AutoInitialize("customHeader")]
        public string CustomHeader { get => _customHeader; set => SetProperty(ref _customHeader, value); }

        [AutoInitialize("vastTag")]
        public string VastTag { get => _vastTag; set => SetProperty(ref _vastTag, value); }

        [AutoInitialize("mediaUrl")]
        public string MediaUrl { get => _mediaUrl; set => SetProperty(ref _mediaUrl, value); }

        [AutoInitialize("webUrl")]
        public string WebPlayUrl { get => _webPlayUrl; set => SetProperty(ref _webPlayUrl, value); }

        public string ErrorMsg { get => _errorMsg; set => SetProperty(ref _errorMsg, value); }
        public string PlayerMessage { get => _playerMessage; set => SetProperty(ref _playerMessage, value); }
        public bool ShowPipIcon { get => _showPipIcon; set => SetProperty(ref _showPipIcon, value); }

        /// <summary>
        /// Stays null until something assigns it; every send uses ?. and is silently skipped until
        /// then.
        /// </summary>
        public ICommand SendPlayerCommand { get => _sendPlayerCommand; set => SetProperty(ref _sendPlayerCommand, value); }
        public ICommand OnPlayerMessage { get; }
        public ICommand OnPlayerStateChanged { get; }
        public ICommand OnPlayerError { get; }
        public ICommand RetryPlaybackCommand { get; }
        public ICommand PlayOnWebCommand { get; }
        public ICommand EnterPipModeCommand { get; }

        /// <summary>
        /// Media is loaded only when no mediaUrl parameter arrived. The ad is prepared after
        /// loading, because LoadMedia may change Monetize.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (string.IsNullOrEmpty(MediaUrl))
            {
                await LoadMedia();
            }

            if (Monetize == true)
            {
                var ad = await _adProvider.GetAd("video_player", await GetApiRequestParams());
                _adLoader.LoadAd(ad.PlacementId);
            }
        }

        private void Play()
        {
            SendPlayerCommand?.Execute(MediaPlayerControl.PlayerCommand.Play);
            // Each play sends one analytics event, with an empty label when Title is null.
            GoogleAnalyticsService.SendPlayEvent("Play-Video", "Play", Title ?? "");
        }

        private async Task LoadMedia()
        {
            // The catalog fetch and every property assignment run together as one unit inside
            // CombinedPolicy.
            await CombinedPolicy.ExecuteAsync(async () =>
            {
                var (media, _) = await SvcCatalog.GetMediaObjectV3(ContentId, await GetApiRequestParams());

                // The first header key other than "Referer" becomes CustomHeader as "key:value".
                // For example, {"Referer": "r", "X-Token": "t"} gives "X-Token:t" and Referrer
                // "r". With no header map, CustomHeader is "" and Referrer is null.
                var customHeaderKey = media.PlayerHttpRequestHeaders?.Keys?.FirstOrDefault(x => x != "Referer");
                CustomHeader = customHeaderKey != null ? $"{customHeaderKey}:{media.PlayerHttpRequestHeaders.GetValue(customHeaderKey)}" : "";
                Referrer = media.PlayerHttpRequestHeaders?.GetValue("Referer");
                PlayerAgent = media.PlayerUserAgent;
                MediaType = media.MimeType.GetDescription();
                VastTag = media.AdTag;
                // The media's monetize flag replaces the navigation value, and Initialize checks
                // it afterwards.
                Monetize = media.Monetize;
                WebPlayUrl = media.WebUrl;
                MediaUrl = media.MediaUrl;
            });
        }
    }
}
