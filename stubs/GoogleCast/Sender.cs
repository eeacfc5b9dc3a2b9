// Stand-in for GoogleCast: receiver discovery, IReceiver, ISender and Sender over the in-memory device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GoogleCast.Channels;

namespace GoogleCast
{
    public interface IReceiver
    {
        string FriendlyName { get; }
    }

    public class DeviceLocator
    {
        public Task<IEnumerable<IReceiver>> FindReceiversAsync()
        {
            return Task.FromResult<IEnumerable<IReceiver>>(CastDevice.All.Cast<IReceiver>().ToList());
        }
    }

    public interface ISender
    {
        event EventHandler Disconnected;

        Task ConnectAsync(IReceiver receiver);

        Task LaunchAsync(string applicationId);

        TChannel GetChannel<TChannel>();

        void Disconnect();
    }

    public class Sender : ISender
    {
        private readonly List<object> _channels = new List<object>();
        private CastDevice _device;

        public Sender()
        {
            _channels.Add(new ReceiverChannel(this));
            _channels.Add(new MediaChannel(this));
        }

        public event EventHandler Disconnected;

        public Task ConnectAsync(IReceiver receiver)
        {
            // Only an in-memory CastDevice can be reached and no connection is opened, so
            // Disconnected is raised only by Disconnect, never by a lost link.
            _device = receiver as CastDevice
                ?? throw new InvalidOperationException($"Receiver '{receiver?.FriendlyName}' cannot be reached");
            return Task.CompletedTask;
        }

        public Task LaunchAsync(string applicationId)
        {
            var device = ConnectedDevice();
            if (device.RunningAppId != applicationId)
            {
                device.Stop();
                device.RunningAppId = applicationId;
            }
            return Task.CompletedTask;
        }

        public TChannel GetChannel<TChannel>()
        {
            return _channels.OfType<TChannel>().First();
        }

        public void Disconnect()
        {
            if (_device == null)
            {
                return;
            }
            _device = null;
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        internal CastDevice ConnectedDevice()
        {
            return _device ?? throw new InvalidOperationException("Sender is not connected");
        }
    }
}
