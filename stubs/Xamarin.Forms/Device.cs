// Stand-in for Xamarin.Forms: Device (idiom from QUASABEX_IDIOM, inline main thread, named sizes, built-in styles) and MessagingCenter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class Device
    {
        /// <summary>
        /// Only TV, read case-insensitively from QUASABEX_IDIOM, or otherwise Phone, whereas
        /// Xamarin.Forms reports the idiom of the device it runs on.
        /// </summary>
        public static TargetIdiom Idiom =>
            string.Equals(Environment.GetEnvironmentVariable("QUASABEX_IDIOM"), "TV", StringComparison.OrdinalIgnoreCase) ? TargetIdiom.TV : TargetIdiom.Phone;

        // There is no UI thread here: the caller's thread is the main thread.
        public static void BeginInvokeOnMainThread(Action action) => action();

        /// <summary>
        /// Runs the function at once on the caller's thread instead of marshalling it to the UI
        /// thread, and a synchronous throw comes back as a faulted task.
        /// </summary>
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            try
            {
                return funcTask();
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        /// <summary>
        /// Fixed sizes that ignore the target element type, whereas Xamarin.Forms returns sizes
        /// that depend on the platform.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        // The built-in styles the app names as DynamicResource keys.
        internal static class Styles
        {
            private static readonly Dictionary<string, Style> BuiltIn = new Dictionary<string, Style>
            {
                ["TitleStyle"] = Make(NamedSize.Title),
                ["SubtitleStyle"] = Make(NamedSize.Subtitle),
                ["CaptionStyle"] = Make(NamedSize.Caption)
            };

            private static Style Make(NamedSize size)
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = GetNamedSize(size, typeof(Label)) });
                return style;
            }

            internal static bool TryGet(string key, out object value)
            {
                var found = BuiltIn.TryGetValue(key, out var style);
                value = style;
                return found;
            }
        }
    }

    public static class MessagingCenter
    {
        private sealed class Subscription
        {
            public WeakReference Subscriber;
            public string Message;
            public Type SenderType;
            public Action<object> Callback;
        }

        private static readonly List<Subscription> Subscriptions = new List<Subscription>();

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }
            lock (Subscriptions)
            {
                Subscriptions.Add(new Subscription
                {
                    Subscriber = new WeakReference(subscriber),
                    Message = message,
                    SenderType = typeof(TSender),
                    Callback = s => callback((TSender)s)
                });
            }
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => s.Message == message && s.SenderType == typeof(TSender)
                    && (!s.Subscriber.IsAlive || ReferenceEquals(s.Subscriber.Target, subscriber)));
            }
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            if (sender == null)
            {
                throw new ArgumentNullException(nameof(sender));
            }
            List<Subscription> targets;
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
                // Sends to subscriptions whose sender type is assignable from TSender, so a
                // base-type subscription also receives, whereas Xamarin.Forms matches the exact
                // sender type.
                targets = Subscriptions.Where(s => s.Message == message && s.SenderType.IsAssignableFrom(typeof(TSender))).ToList();
            }
            foreach (var subscription in targets)
            {
                subscription.Callback(sender);
            }
        }
    }
}
