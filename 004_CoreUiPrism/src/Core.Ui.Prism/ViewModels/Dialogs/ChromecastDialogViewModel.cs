/*
 * Backs the cast dialog. Its single command stops a running cast after a confirmation, or else
 * offers the discovered devices and connects to the one chosen. The initial message and icon come
 * from the cast service's current state. After that it follows CastStateEvent and CastMessageEvent
 * to update them, plus a separate error text. On opening it runs discovery and then a sync.
 */
using Core.Domain;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Localization;
using Core.Ui.Prism.Services;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using System.Timers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core.Ui.Prism.ViewModels.Dialogs
{
	public class ChromecastDialogViewModel: BindableBase, IDialogAware, IAutoInitialize
    {
        private readonly IChromeCastService _chromecast;
        private readonly IPageDialogService _dlg;
        private readonly IEventAggregator _ea;
        private readonly ILocalizedResource _res;
        private string _castIconSrc;
        private string _castMsg;
        private string _castErrMsg;

        public ChromecastDialogViewModel(IChromeCastService chromecast, IPageDialogService dlg, IEventAggregator ea, ILocalizedResource resource)
        {
            _chromecast = chromecast;
            _dlg = dlg;
            _ea = ea;
            _res = resource;

            CastCommand = new DelegateCommand(async () =>
            {
                if (_chromecast.IsConnected)
                {
                    var confirm = await _dlg.DisplayAlertAsync(_res.GetString(StringKeys.Confirm), _res.GetString(StringKeys.StopCasting), _res.GetString(StringKeys.Yes), _res.GetString(StringKeys.No));
                    if (confirm)
                        await _chromecast.Stop();
                }
                else
                { 
                    var devices = _chromecast.GetDevices();
                    // With no devices, discovery runs again after the alert, so the next tap may
                    // list some.
                    if (devices == null || !devices.Any())
                    {
                        await _dlg.DisplayAlertAsync("", _res.GetString(StringKeys.NoChromecast), _res.GetString(StringKeys.Ok));
                        await _chromecast.Discover();
                    }
                    else
                    {
                        var action = await _dlg.DisplayActionSheetAsync(_res.GetString(StringKeys.PlayOn), _res.GetString(StringKeys.Cancel), null, devices);
                        // Choosing Cancel runs discovery again instead of connecting.
                        if (action != AppResources.Cancel)
                        {
                           // Passing the app id makes Connect launch the app if the receiver is
                           // not already running it.
                           await _chromecast.Connect(action, "CAST_APP_ID");
                        }
                        else
                        {
                            await _chromecast.Discover();
                        }
                    }
                }
            });

            // The view model can be created while a cast is active, so it reads the current state.
            CastIconSrc = _chromecast.IsConnected ? "ic_cast_connected.png" : "ic_cast.png";

            if (!string.IsNullOrEmpty(_chromecast.ContentTitle))
            {
                CastMessage = string.Format(_res.GetString(StringKeys.PlayingOnDevice),
                    _chromecast.ContentTitle, _chromecast.DeviceName);
            }

            _ea.GetEvent<CastStateEvent>().Subscribe(e =>
            {
                // An error replaces only the error text and returns early, so the message and icon
                // stay as they were.
                if (e.Error != null)
                {
                    CastErrorMsg = e.Error.DisplayError;
                    return;
                }

                // Paused and Buffering change no text; they only reach the icon update below.
                switch (e.State)
                {
                    case ChromeCastService.State.Disconnected:
                        CastMessage = "";
                        CastErrorMsg = "";
                        break;
                    case ChromeCastService.State.Connected:
                        CastMessage = string.Format(_res.GetString(StringKeys.ReadyToCastOn), _chromecast.DeviceName);
                        break;
                    case ChromeCastService.State.Playing:
                        CastErrorMsg = "";
                        CastMessage = string.Format(_res.GetString(StringKeys.PlayingOnDevice), _chromecast.ContentTitle, _chromecast.DeviceName);
                        break;
                }
                // Every state but Disconnected shows the connected icon.
                CastIconSrc = e.State == ChromeCastService.State.Disconnected ? "ic_cast.png" : "ic_cast_connected.png";
            });

            _ea.GetEvent<CastMessageEvent>().Subscribe(msg =>
            {
                // A plain message clears any earlier error.
                CastErrorMsg = null;
                CastMessage = msg;
            });

        }

        public string CastIconSrc
        {
            get => _castIconSrc;
            set => SetProperty(ref _castIconSrc, value);
        }

        /// <summary>
        /// Prism sets this from a "message" dialog parameter when the dialog opens.
        /// </summary>
        [AutoInitialize("message")]
        public string CastMessage
        {
            get => _castMsg;
            set => SetProperty(ref _castMsg, value);
        }

        public string CastErrorMsg
        {
            get => _castErrMsg;
            set => SetProperty(ref _castErrMsg, value);
        }

        public DelegateCommand CastCommand { get; }

        public event Action<IDialogParameters> RequestClose;

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// Discovery runs first so that a remembered device can reconnect before Sync asks for its
        /// playback state.
        /// </summary>
        public async void OnDialogOpened(IDialogParameters parameters)
        {
            await _chromecast.Discover();
            await _chromecast.Sync();
        }
    }
}
