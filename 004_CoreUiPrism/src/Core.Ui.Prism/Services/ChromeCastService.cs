/*
 * Finds cast receivers on the network, connects to one by name and controls media playback on it.
 * Discover fills the receiver list that Connect searches, so it must run first. The service
 * remembers the last device name and app id, and a later Discover can reconnect with them. It
 * reports connection and playback changes, including failures wrapped as PlaybackException, by
 * publishing CastStateEvent through the event aggregator. It does this instead of throwing, and
 * plain text messages go out as CastMessageEvent.
 */
using Core.Domain;
using Core.Domain.Models;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Exceptions;
using GoogleCast;
using GoogleCast.Channels;
using GoogleCast.Models.Media;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using GoogleCast.Models.Receiver;
using Humanizer;
using Prism.Events;

namespace Core.Ui.Prism.Services
{
    public class ChromeCastService : IChromeCastService
    {
        /// <summary>
        /// Stays null until the first Discover completes.
        /// </summary>
        private IReceiver[] _receivers;
        private ISender _sender;
        /// <summary>
        /// This field and _appId hold the remembered target that Discover uses to reconnect.
        /// </summary>
        private string _deviceName;
        private string _appId;
        private readonly IEventAggregator _ea;

        public ChromeCastService(IEventAggregator ea)
        {
            _ea = ea;
        }

        public async Task Discover()
        {
            _receivers = (await new DeviceLocator().FindReceiversAsync()).ToArray();
            // Reconnects to the remembered device only while disconnected. Passing no app id keeps
            // the stored _appId.
            if (!IsConnected && !string.IsNullOrEmpty(_deviceName) && !string.IsNullOrEmpty(_appId))
            {
                await Connect(_deviceName);
            }
        }

        /// <summary>
        /// Returns null, not an empty array, before any discovery.
        /// </summary>
        public string[] GetDevices() => _receivers?.Select(x => x.FriendlyName).ToArray();

        public async Task Connect(string deviceName, string appId = null)
        {
            // A null appId keeps the earlier id, which lets a reconnect go on checking for the
            // same app.
            if (appId != null)
            {
                _appId = appId;
            }
            _deviceName = deviceName;
            var receiver = _receivers.FirstOrDefault(x => x.FriendlyName == deviceName);
            // If the name is not found, the current connection stays as it was, but _deviceName
            // already holds the new name.
            if (receiver == null) return;
            
            if (_sender != null)
            {
                // The handler is detached first, so closing the old sender does not publish
                // Disconnected or clear the state.
                _sender.Disconnected -= _sender_Disconnected;
                _sender.Disconnect();
            }

            // Stays false until the receiver reports the expected app running.
            IsConnected = false;
            _sender = new GoogleCast.Sender();
            _sender.Disconnected += _sender_Disconnected;
            try
            {
                await _sender.ConnectAsync(receiver);
                var recChannel = _sender.GetChannel<IReceiverChannel>();
                var status = await recChannel.GetStatusAsync();

                // The app is launched only when an id was passed and that app is not running. A
                // reconnect from Discover passes none, so it never launches.
                if (appId != null && status.Applications.All(x => x.AppId != appId))
                {
                    await _sender.LaunchAsync(appId);
                    status = await recChannel.GetStatusAsync();
                }

                // Checks against the remembered _appId. If the app has stopped, a reconnect leaves
                // IsConnected false.
                if (status.Applications.Any(x => x.AppId==_appId))
                {
                    IsConnected = true;
                    _deviceName = deviceName;
                }
                
                // Sync does nothing unless the check above set IsConnected.
                await Sync();

            }
            catch (Exception e)
            {
                // Every failure in the connect sequence is reported as Disconnected, carrying the
                // message as an error.
                _status_Changed(State.Disconnected, new PlaybackException(e.Message, e) { DisplayError = e.Message });
            }
        }

        public async Task Sync()
        {
            if (IsConnected)
            {
                try
                {
                    var mediaChannel = _sender.GetChannel<IMediaChannel>(); 
                    var status = await mediaChannel.GetStatusAsync();
                    // Only a PLAYING receiver publishes a state here; other player states publish
                    // nothing.
                    if (status.PlayerState == "PLAYING")
                    {
                        ContentTitle = status.Media.Metadata.Title;
                        _status_Changed(State.Playing);
                    }
                }
                catch (Exception e)
                {
                    // If the media status can't be read, the service still reports itself as
                    // connected.
                    _status_Changed(State.Connected);
                }
                
            }
        }

        public async Task Play(string mediaUrl, string contentType, string title, string imgSrc)
        {
            try
            {
                var mediaChannel = _sender.GetChannel<IMediaChannel>();
                // Passing true asks the receiver to start playback once the media loads.
                await mediaChannel.LoadAsync(new MediaInformation()
                {
                    ContentId = mediaUrl,
                    ContentType = contentType,
                    Metadata = new GenericMediaMetadata
                    {
                        Title = title,
                        Images = new[]
                        {
                            new GoogleCast.Models.Image
                            {
                                Url = imgSrc,
                                Width = 150,
                                Height = 150,
                            }
                        }
                    }
                }, true);
                ContentTitle = title;
                _status_Changed(State.Playing);
            }
            catch (TaskCanceledException){}
            catch (Exception e)
            {
                ContentTitle = null;
                var ex = new PlaybackException(e.Message, e)
                {
                    DisplayError = $"Casting failed {title} :{e.InnerException?.Message ?? e.Message}"
                };
                // A failed load is published as Paused with the error attached.
                _status_Changed(State.Paused, ex);
            }
        }

        public async Task Seek(double seconds)
        {
            // Seek, Pause and Resume all need a sender, so Connect must have run first.
            var mediaChannel = _sender.GetChannel<IMediaChannel>();
            await mediaChannel.SeekAsync(seconds);
        }

        public async Task Pause()
        {
            var mediaChannel = _sender.GetChannel<IMediaChannel>();
            await mediaChannel.PauseAsync();
        }

        public async Task Resume()
        {
            var mediaChannel = _sender.GetChannel<IMediaChannel>();
            await mediaChannel.PlayAsync();
        }

        public async Task Stop()
        {
            if (IsConnected)
            {
                var recChannel = _sender.GetChannel<IReceiverChannel>();
                await recChannel.StopAsync();
                _sender.Disconnect();
                // Clearing the name stops the next Discover from reconnecting.
                _deviceName = null;
            }
        }

        public void ShowMessage(string msg)
        {
            _ea.GetEvent<CastMessageEvent>().Publish(msg);
        }

        public bool IsConnected { get; private set; }

        public string DeviceName => _deviceName;

        public string ContentTitle { get; private set; }

        private void _sender_Disconnected(object sender, EventArgs e)
        {
            IsConnected = false;
            ContentTitle = null;
            _status_Changed(State.Disconnected);
        }

        /// <summary>
        /// Every state change, with or without an error, goes out through this single event.
        /// </summary>
        private void _status_Changed(State st, PlaybackException ex = null)
        {
            _ea.GetEvent<CastStateEvent>().Publish(new CastState()
            {
                State = st,
                Error = ex
            });

        }

        public enum State
        {
            Connected,
            Buffering,
            Playing,
            Paused,
            Disconnected
        }
    }
}
