// Stand-in for GoogleCast: the in-memory Chromecast devices (receivers named by QUASABEX_CAST_RECEIVERS).
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleCast.Models.Media;

namespace GoogleCast
{
    public class CastDevice : IReceiver
    {
        private static readonly Dictionary<string, CastDevice> _devices = new Dictionary<string, CastDevice>();

        private CastDevice(string name)
        {
            FriendlyName = name;
        }

        public string FriendlyName { get; }

        public string RunningAppId { get; set; }

        public MediaInformation Media { get; set; }

        public string PlayerState { get; set; }

        public static IReadOnlyList<CastDevice> All
        {
            get
            {
                // Receivers are named by an environment variable in this stub, where the library
                // finds cast devices on the local network.
                var names = (Environment.GetEnvironmentVariable("QUASABEX_CAST_RECEIVERS") ?? "")
                    .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                lock (_devices)
                {
                    return names.Select(n =>
                    {
                        if (!_devices.TryGetValue(n, out var device))
                        {
                            device = new CastDevice(n);
                            _devices[n] = device;
                        }
                        return device;
                    }).ToList();
                }
            }
        }

        public void Stop()
        {
            RunningAppId = null;
            Media = null;
            PlayerState = null;
        }
    }
}
