// Stand-in for Plugin.GoogleAnalytics: config, tracker init and a tracker that keeps every hit sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        private static readonly GoogleAnalytics _current = new GoogleAnalytics();

        public static GoogleAnalytics Current => _current;

        public TrackerConfig Config { get; } = new TrackerConfig();

        // Usable before InitTracker: hits sent earlier wait until the tracker is initialized.
        public Tracker Tracker { get; } = new Tracker();

        public void InitTracker()
        {
            Tracker.Init(Config);
        }
    }

    public class TrackerConfig
    {
        public string TrackingId { get; set; }

        public string AppId { get; set; }

        public string AppName { get; set; }

        public string AppVersion { get; set; }
    }

    public class Tracker
    {
        public static readonly List<string> Hits = new List<string>();

        private readonly Dictionary<int, string> _customDimensions = new Dictionary<int, string>();
        private readonly List<string> _pending = new List<string>();

        internal Tracker()
        {
        }

        public string TrackingId { get; private set; }

        internal void Init(TrackerConfig config)
        {
            if (string.IsNullOrEmpty(config.TrackingId))
            {
                throw new InvalidOperationException("TrackingId is required");
            }
            lock (Hits)
            {
                TrackingId = config.TrackingId;
                Hits.AddRange(_pending);
                _pending.Clear();
            }
        }

        public void SendView(string screenName)
        {
            Send($"screenview {screenName}");
        }

        public void SendEvent(string category, string action, string label)
        {
            Send($"event {category}/{action}/{label}");
        }

        public void SendException(string description, bool isFatal)
        {
            Send($"exception {description} fatal={isFatal}");
        }

        public void SetCustomDimension(int index, string value)
        {
            _customDimensions[index] = value;
        }

        private void Send(string hit)
        {
            var dims = string.Concat(_customDimensions.Select(pair => $" cd{pair.Key}={pair.Value}"));
            // Hits are only kept in the static Hits list here, queued in _pending until Init sets
            // a tracking id; the plugin sends them to Google Analytics.
            lock (Hits)
            {
                (TrackingId == null ? _pending : Hits).Add(hit + dims);
            }
        }
    }
}
