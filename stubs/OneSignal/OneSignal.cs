// Stand-in for OneSignal (Com.OneSignal + .Abstractions): init builder, handlers, triggers; the host delivers pushes via Deliver*.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Com.OneSignal.Abstractions;

namespace Com.OneSignal.Abstractions
{
    public enum OSInFocusDisplayOption
    {
        Notification
    }

    public class OSNotificationPayload
    {
        public Dictionary<string, object> additionalData;
    }

    public class OSNotification
    {
        public OSNotificationPayload payload;
    }

    public class OSInAppMessageAction
    {
        public string clickUrl;
    }

    public class IdsAvailableResult
    {
        public string PlayerId { get; set; }
    }

    public interface IOneSignal
    {
        OneSignal.Builder StartInit(string appId);

        Task<IdsAvailableResult> IdsAvailableAsync();

        void AddTrigger(string key, object value);

        void RegisterForPushNotifications();

        void ClearAndroidOneSignalNotifications();
    }
}

namespace Com.OneSignal
{
    public class OneSignal : IOneSignal
    {
        private static readonly OneSignal _current = new OneSignal();

        private Action<OSNotification> _received;
        private Action<OSInAppMessageAction> _inAppClicked;
        private bool _initialized;
        private string _playerId;

        public static IOneSignal Current => _current;

        public static OneSignal Device => _current;

        public readonly List<string> Log = new List<string>();

        public readonly Dictionary<string, object> Triggers = new Dictionary<string, object>();

        public Builder StartInit(string appId)
        {
            Record($"StartInit {appId}");
            return new Builder(this);
        }

        /// <summary>
        /// Gives null until EndInit has run.
        /// </summary>
        public Task<IdsAvailableResult> IdsAvailableAsync()
        {
            if (!_initialized)
            {
                return Task.FromResult<IdsAvailableResult>(null);
            }
            // The player id is a random GUID made once and kept for the process, not one assigned
            // by the OneSignal service.
            return Task.FromResult(new IdsAvailableResult { PlayerId = _playerId ??= Guid.NewGuid().ToString() });
        }

        public void AddTrigger(string key, object value)
        {
            lock (Triggers)
            {
                Triggers[key] = value;
            }
            Record($"AddTrigger {key}={value}");
        }

        public void RegisterForPushNotifications()
        {
            Record("RegisterForPushNotifications");
        }

        /// <summary>
        /// Only records the call; the real SDK removes its notifications from the device's
        /// notification tray.
        /// </summary>
        public void ClearAndroidOneSignalNotifications()
        {
            Record("ClearAndroidOneSignalNotifications");
        }

        // The host delivers a received notification: {"title":..,"body":..,"additionalData":{..}} (only additionalData is read).
        public void DeliverNotification(string json)
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;
            var payload = new OSNotificationPayload();
            if (root.TryGetProperty("additionalData", out var data) && data.ValueKind == JsonValueKind.Object)
            {
                payload.additionalData = new Dictionary<string, object>();
                foreach (var p in data.EnumerateObject())
                {
                    payload.additionalData[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            Record($"Notification {json}");
            _received?.Invoke(new OSNotification { payload = payload });
        }

        // The host delivers an in-app message click: {"clickName":..,"clickUrl":..} (only clickUrl is read).
        public void DeliverInAppMessageClick(string json)
        {
            using var doc = JsonDocument.Parse(json);
            var url = doc.RootElement.TryGetProperty("clickUrl", out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
            Record($"InAppMessageClicked {json}");
            _inAppClicked?.Invoke(new OSInAppMessageAction { clickUrl = url });
        }

        private void Record(string line)
        {
            lock (Log)
            {
                Log.Add(line);
            }
        }

        public class Builder
        {
            private readonly OneSignal _owner;

            internal Builder(OneSignal owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// The settings are ignored here, unlike the real builder, which applies them to the
            /// SDK's configuration.
            /// </summary>
            public Builder Settings(Dictionary<string, bool> settings) => this;

            public Builder HandleNotificationReceived(Action<OSNotification> handler)
            {
                _owner._received = handler;
                return this;
            }

            public Builder HandleInAppMessageClicked(Action<OSInAppMessageAction> handler)
            {
                _owner._inAppClicked = handler;
                return this;
            }

            public Builder InFocusDisplaying(OSInFocusDisplayOption option) => this;

            public void EndInit()
            {
                _owner._initialized = true;
                _owner.Record("EndInit");
            }
        }
    }
}
