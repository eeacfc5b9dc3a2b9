/*
 * Gives page view models Chromecast casting: a cast command that stops the current session after
 * confirmation or lets the user pick a discovered device and connect, and a helper that fetches a
 * media object and plays it on the connected device. Cast state reaches the view through three
 * bindable properties (icon, message, error). The constructor seeds them from the service's
 * current state, and two event-aggregator subscriptions update them afterwards. Device discovery
 * starts each time the page appears. It also starts again when no devices are found or the picker
 * is cancelled, so the list can fill for the next tap.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Exceptions;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Localization;
using Core.Ui.Prism.Services;
using GoogleAnalytics;
using Humanizer;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Prism.Events;
using Prism.AppModel;

namespace Core.Ui.Prism.ViewModels
{
    public class ViewModelWithCastPlay : ViewModelBase, IPageLifecycleAware
    {
        protected readonly Services.IChromeCastService Chromecast;
        private readonly IPageDialogService _dlg;
        private readonly IDialogService _dlgSvc;
        private readonly ILocalizedResource _res;
        private readonly IEventAggregator _ea;

        public ViewModelWithCastPlay(INavigationService navigationService, IAppService svcApp, ICatalogService svcCatalog,
             IEventAggregator ea, ILocalizedResource localResource, IChromeCastService chromecast,
            IPageDialogService dlg, IDialogService dlgSvc) : base(navigationService, svcApp, svcCatalog, ea,
            localResource, dlg, dlgSvc)
        {
            Chromecast = chromecast;
            _dlg = dlg;
            _dlgSvc = dlgSvc;
            _res = localResource;
            _ea = ea;
            // When already connected, the command only offers to stop, and Stop runs only if the
            // user answers Yes.
            CastCommand = new DelegateCommand(async () =>
            {
                if (Chromecast.IsConnected)
                {
                    if (await _dlg.DisplayAlertAsync(_res.GetString(StringKeys.Confirm),
                        _res.GetString(StringKeys.StopCasting),
                        _res.GetString(StringKeys.Yes), _res.GetString(StringKeys.No)))
                        await Chromecast.Stop();
                }
                else
                {
                    var devs = Chromecast.GetDevices();
                    // With no devices yet, the user is told and a new discovery starts instead of
                    // an empty picker being shown; the command ends there, so the user must tap
                    // again once devices arrive.
                    if (devs == null || !devs.Any())
                    {
                        await _dlg.DisplayAlertAsync("", _res.GetString(StringKeys.NoChromecast),
                            _res.GetString(StringKeys.Ok));
                        await Chromecast.Discover();
                        return;
                    }

                    var selected = await _dlg.DisplayActionSheetAsync(_res.GetString(StringKeys.PlayOn),
                        _res.GetString(StringKeys.Cancel),
                        null,
                        devs);

                    // The picker result is compared with the cancel label; any other choice is
                    // taken as a device name and passed to Connect together with the fixed string
                    // argument.
                    if (selected != AppResources.Cancel)
                        await Chromecast.Connect(selected,
                            "1FB91ED9");
                     else
                        await Chromecast.Discover();
                }
            });

            // Seeds the icon and message from the service's current state, so a page created
            // mid-session shows it before any event arrives; the format receives the content title
            // first and the device name second.
            CastIconSrc = Chromecast.IsConnected ? "ic_cast_connected.png" : "ic_cast.png";
            if (!string.IsNullOrEmpty(Chromecast.ContentTitle))
                CastMessage = string.Format(_res.GetString(StringKeys.PlayingOnDevice), Chromecast.ContentTitle,
                    Chromecast.DeviceName);

            _ea.GetEvent<CastStateEvent>().Subscribe((e) =>
            {
                // An error event only sets the error text and returns, leaving the message and the
                // icon as they were.
                if (e.Error != null)
                {
                    CastErrorMsg = e.Error.DisplayError;
                    return;
                }

                var state = e.State;
                switch (state)
                {
                    case ChromeCastService.State.Disconnected:
                        CastMessage = "";
                        CastErrorMsg = "";
                        break;
                    case ChromeCastService.State.Buffering:
                        break;
                    case ChromeCastService.State.Connected:
                        CastMessage = string.Format(_res.GetString(StringKeys.ReadyToCastOn),
                            Chromecast.DeviceName);
                        break;
                    case ChromeCastService.State.Playing:
                        CastErrorMsg = "";
                        CastMessage = string.Format(_res.GetString(StringKeys.PlayingOnDevice), Chromecast.ContentTitle,
                            Chromecast.DeviceName);
                        break;
                    default:
                        break;
                }

                // Every state other than Disconnected, Buffering and unlisted states included,
                // shows the connected icon.
                CastIconSrc = state == ChromeCastService.State.Disconnected
                    ? "ic_cast.png"
                    : "ic_cast_connected.png";
            });
            _ea.GetEvent<CastMessageEvent>().Subscribe((msg) =>
            {
                // A plain message clears any earlier error, so the two are not shown together.
                CastErrorMsg = null;
                CastMessage = msg;
            });
        }

        /// <summary>
        /// The opening message uses the connected device's name, so a device is expected to be
        /// connected already. A ContentNotSupported API error is reported to the user and
        /// swallowed, while any other exception is recorded as a failed play and rethrown to the
        /// caller. The finally block syncs the service on every path, the early return included.
        /// </summary>
        protected async Task PlayOnChromecast(string mediaId, string title, string img)
        {
            GoogleAnalyticsService.SendView($"Cast-{title}");

            Chromecast.ShowMessage(string.Format(LocalResource.GetString(StringKeys.OpeningOnDevice), title,
                Chromecast.DeviceName));

            try
            {
                var media =
                    await SvcCatalog.GetMediaObject(mediaId, await GetApiRequestParams(), true);
                await Chromecast.Play(media.CastMediaUrl, media.MimeType.GetDescription(), title, img);
                GoogleAnalyticsService.SendPlayEvent("Cast", "Play", title ?? "");
            }
            catch (ApiException e)
            {
                if (e.ErrorCode == AppErrorCode.ContentNotSupported)
                {
                    // Title and media id are joined so the unsupported item can be identified in
                    // analytics.
                    GoogleAnalyticsService.SendPlayEvent("Cast", "ContentNotSupported", $"{title}-{mediaId}");
                    await _dlg.DisplayAlertAsync("", AppResources.CastNotSupported, AppResources.Ok);
                    return;
                }

                GoogleAnalyticsService.SendPlayEvent("Cast", "Fail", title ?? "");
                throw;
            }
            catch
            {
                GoogleAnalyticsService.SendPlayEvent("Cast", "Fail", title ?? "");
                throw;
            }
            finally
            {
                await Chromecast.Sync();
            }
        }

        private string _castIconSrc;
        public string CastIconSrc
        {
            get => _castIconSrc;
            set => SetProperty(ref _castIconSrc, value);
        }

        private string _castMsg;
        [AutoInitialize("message")]
        public string CastMessage
        {
            get => _castMsg;
            set => SetProperty(ref _castMsg, value);
        }

        private string _castErrMsg;
        public string CastErrorMsg
        {
            get => _castErrMsg;
            set => SetProperty(ref _castErrMsg, value);
        }

        public DelegateCommand CastCommand { get; }

        public virtual void OnAppearing()
        {
            // Refreshes the device list each time the page shows, so the cast command has devices
            // to offer.
            Chromecast.Discover();
        }

        public virtual void OnDisappearing()
        {
        }
    }
}
