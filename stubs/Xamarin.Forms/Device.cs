// Stand-in for Xamarin.Forms: Device (idiom from QUASABEX_IDIOM, inline main thread, named sizes, built-in styles) and MessagingCenter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string Android = "Android";
        public const string iOS = "iOS";
        public const string UWP = "UWP";

        public static string RuntimePlatform => Android;

        public static TargetIdiom Idiom =>
            string.Equals(Environment.GetEnvironmentVariable("QUASABEX_IDIOM"), "TV", StringComparison.OrdinalIgnoreCase) ? TargetIdiom.TV : TargetIdiom.Phone;

        // There is no UI thread here: the caller's thread is the main thread.
        public static void BeginInvokeOnMainThread(Action action) => action();

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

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

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            try
            {
                return Task.FromResult(func());
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            try
            {
                return funcTask();
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }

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

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());

        public static class Styles
        {
            public const string TitleStyleKey = "TitleStyle";
            public const string SubtitleStyleKey = "SubtitleStyle";
            public const string BodyStyleKey = "BodyStyle";
            public const string CaptionStyleKey = "CaptionStyle";

            public static readonly Style TitleStyle = Make(NamedSize.Title);
            public static readonly Style SubtitleStyle = Make(NamedSize.Subtitle);
            public static readonly Style BodyStyle = Make(NamedSize.Body);
            public static readonly Style CaptionStyle = Make(NamedSize.Caption);

            private static Style Make(NamedSize size)
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = GetNamedSize(size, typeof(Label)) });
                return style;
            }

            internal static bool TryGet(string key, out object value)
            {
                switch (key)
                {
                    case TitleStyleKey: value = TitleStyle; return true;
                    case SubtitleStyleKey: value = SubtitleStyle; return true;
                    case BodyStyleKey: value = BodyStyle; return true;
                    case CaptionStyleKey: value = CaptionStyle; return true;
                    default: value = null; return false;
                }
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
            public Type ArgsType;
            public object Source;
            public Action<object, object> Callback;
        }

        private static readonly List<Subscription> Subscriptions = new List<Subscription>();

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, message, typeof(TSender), null, source, (s, a) => callback((TSender)s));
        }

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, message, typeof(TSender), typeof(TArgs), source, (s, a) => callback((TSender)s, (TArgs)a));
        }

        private static void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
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
                    SenderType = senderType,
                    ArgsType = argsType,
                    Source = source,
                    Callback = callback
                });
            }
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Remove(subscriber, message, typeof(TSender), null);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class => Remove(subscriber, message, typeof(TSender), typeof(TArgs));

        private static void Remove(object subscriber, string message, Type senderType, Type argsType)
        {
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType
                    && (!s.Subscriber.IsAlive || ReferenceEquals(s.Subscriber.Target, subscriber)));
            }
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class => Deliver(sender, message, typeof(TSender), null, null);

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Deliver(sender, message, typeof(TSender), typeof(TArgs), args);

        private static void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            if (sender == null)
            {
                throw new ArgumentNullException(nameof(sender));
            }
            List<Subscription> targets;
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
                targets = Subscriptions.Where(s => s.Message == message && s.ArgsType == argsType && s.SenderType.IsAssignableFrom(senderType)
                    && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
            }
            foreach (var subscription in targets)
            {
                subscription.Callback(sender, args);
            }
        }
    }
}
