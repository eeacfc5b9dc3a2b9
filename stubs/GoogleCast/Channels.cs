// Stand-in for GoogleCast.Channels: the receiver and media channels, answered by the in-memory device.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GoogleCast.Models.Media;
using GoogleCast.Models.Receiver;

namespace GoogleCast.Channels
{
    public interface IReceiverChannel
    {
        Task<ReceiverStatus> GetStatusAsync();

        Task StopAsync();
    }

    public interface IMediaChannel
    {
        Task<MediaStatus> GetStatusAsync();

        Task LoadAsync(MediaInformation media, bool autoPlay);

        Task SeekAsync(double seconds);

        Task PauseAsync();

        Task PlayAsync();
    }

    internal class ReceiverChannel : IReceiverChannel
    {
        private readonly Sender _sender;

        public ReceiverChannel(Sender sender)
        {
            _sender = sender;
        }

        public Task<ReceiverStatus> GetStatusAsync()
        {
            var device = _sender.ConnectedDevice();
            var apps = new List<Application>();
            if (device.RunningAppId != null)
            {
                apps.Add(new Application { AppId = device.RunningAppId });
            }
            return Task.FromResult(new ReceiverStatus { Applications = apps });
        }

        public Task StopAsync()
        {
            _sender.ConnectedDevice().Stop();
            return Task.CompletedTask;
        }
    }

    internal class MediaChannel : IMediaChannel
    {
        private readonly Sender _sender;

        public MediaChannel(Sender sender)
        {
            _sender = sender;
        }

        public Task<MediaStatus> GetStatusAsync()
        {
            var device = _sender.ConnectedDevice();
            if (device.Media == null)
            {
                return Task.FromResult<MediaStatus>(null);
            }
            return Task.FromResult(new MediaStatus { PlayerState = device.PlayerState, Media = device.Media });
        }

        public Task LoadAsync(MediaInformation media, bool autoPlay)
        {
            var device = ApplicationDevice();
            // Any non-empty content id loads at once, straight to PLAYING or PAUSED, whereas a
            // real receiver fetches the media and can fail.
            if (string.IsNullOrEmpty(media?.ContentId))
            {
                throw new InvalidOperationException("Load failed: no content id");
            }
            device.Media = media;
            device.PlayerState = autoPlay ? "PLAYING" : "PAUSED";
            return Task.CompletedTask;
        }

        public Task SeekAsync(double seconds)
        {
            // The position is ignored: the call only checks that a media session exists, whereas a
            // real receiver moves playback there.
            MediaDevice();
            return Task.CompletedTask;
        }

        public Task PauseAsync()
        {
            MediaDevice().PlayerState = "PAUSED";
            return Task.CompletedTask;
        }

        public Task PlayAsync()
        {
            MediaDevice().PlayerState = "PLAYING";
            return Task.CompletedTask;
        }

        private CastDevice ApplicationDevice()
        {
            var device = _sender.ConnectedDevice();
            if (device.RunningAppId == null)
            {
                throw new InvalidOperationException("No application is running on the receiver");
            }
            return device;
        }

        private CastDevice MediaDevice()
        {
            var device = ApplicationDevice();
            if (device.Media == null)
            {
                throw new InvalidOperationException("No media session");
            }
            return device;
        }
    }
}
