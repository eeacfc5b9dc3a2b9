/*
 * Shows a countdown to an event's start, then a live marker, then an ended marker, in one label. A
 * System.Threading.Timer calls UpdateTimeLabel at once and then every second. Each tick runs on
 * the main thread, compares StartsAt and EndsAt with the current time, and shows one of the three
 * bindable localized strings. The timer is disposed when the event is over or when the view loses
 * its parent.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Controls
{
    public class LiveEventTimerControl : ContentView
    {
        private readonly Label _lbl;
        private readonly Timer _clock;

        public LiveEventTimerControl()
        {
            _lbl = new Label()
            {
                Padding = 2,
                Text = "...",
                TextColor = Color.Black
            };
            Content = _lbl;
            // A due time of 0 makes the first tick run at once, so the "..." placeholder is
            // replaced almost immediately.
            _clock = new Timer(UpdateTimeLabel, null, 0, 1000);
        }

        public static readonly BindableProperty StartsAtProperty = BindableProperty.Create(nameof(StartsAt), typeof(DateTimeOffset?), typeof(LiveEventTimerControl), null, BindingMode.OneWay);

        public DateTimeOffset? StartsAt
        {
            get => (DateTimeOffset?) GetValue(StartsAtProperty);
            set => SetValue(StartsAtProperty, value);
        }

        public static readonly BindableProperty EndsAtProperty = BindableProperty.Create(nameof(EndsAt), typeof(DateTimeOffset?), typeof(LiveEventTimerControl), null, BindingMode.OneWay);

        public DateTimeOffset? EndsAt
        {
            get => (DateTimeOffset?) GetValue(EndsAtProperty);
            set => SetValue(EndsAtProperty, value);
        }

        public static readonly BindableProperty LocalStr_StartsInProperty = BindableProperty.Create(nameof(LocalStr_StartsIn), typeof(string), typeof(LiveEventTimerControl), string.Empty, BindingMode.OneWay);

        public string LocalStr_StartsIn
        {
            get => (string) GetValue(LocalStr_StartsInProperty);
            set => SetValue(LocalStr_StartsInProperty, value);
        }

        public static readonly BindableProperty LocalStr_LiveNowProperty = BindableProperty.Create(nameof(LocalStr_LiveNow), typeof(string), typeof(LiveEventTimerControl), string.Empty, BindingMode.OneWay);

        public string LocalStr_LiveNow
        {
            get => (string) GetValue(LocalStr_LiveNowProperty);
            set => SetValue(LocalStr_LiveNowProperty, value);
        }

        public static readonly BindableProperty LocalStr_EndedProperty = BindableProperty.Create(nameof(LocalStr_Ended), typeof(string), typeof(LiveEventTimerControl), string.Empty, BindingMode.OneWay);

        public string LocalStr_Ended
        {
            get => (string) GetValue(LocalStr_EndedProperty);
            set => SetValue(LocalStr_EndedProperty, value);
        }

        private void UpdateTimeLabel(object state = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var now = DateTimeOffset.Now;
                // A null StartsAt fails this test and falls through to the EndsAt checks; if both
                // are null, no branch runs and the label keeps "...".
                if (StartsAt != null && StartsAt > now)
                {
                    var startsIn = StartsAt.Value - now;
                    // TotalHours is truncated rather than using Hours, so waits over a day keep
                    // counting up, e.g. 1 day 2h 5m 9s shows "26:05:09".
                    _lbl.Text = $"{LocalStr_StartsIn} {(int) startsIn.TotalHours:00}:{startsIn.Minutes:00}:{startsIn.Seconds:00}";
                }
                else if (EndsAt != null && EndsAt > now)
                {
                    // While live, the timer is changed to fire once at EndsAt with no period, so
                    // no per-second ticks happen and the next tick comes when the event should be
                    // over.
                    _clock.Change(EndsAt.Value - now, Timeout.InfiniteTimeSpan);
                    _lbl.BackgroundColor = Color.Red;
                    _lbl.Text = LocalStr_LiveNow;
                }
                else if (EndsAt != null && EndsAt < now)
                {
                    _clock.Dispose();
                    _lbl.BackgroundColor = Color.Gray;
                    _lbl.Text = LocalStr_Ended;
                }
            });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // A null Parent means the view was removed, so the timer is disposed to stop further
            // ticks.
            if (Parent == null)
            {
                _clock.Dispose();
            }
        }
    }
}
