// Host example: does Android's part and no more. It starts MainActivity (TvMainActivity with --tv) and passes
// typed lines on: tap <text>, back, show, link <uri>, push <json>, key, log, quit; the text screen is printed after each.
using System;
using System.Collections.Generic;
using Process = System.Diagnostics.Process;
using System.Diagnostics.Metrics;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Com.OneSignal;
using Microsoft.AppCenter;
using Plugin.GoogleAnalytics;
using Droid.TV;
using Xamarin.Forms;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Reads one command per line until input ends or quit is entered. The screen is redrawn
        /// after every command except log, quit and unknown ones. A failing command prints its
        /// message instead of stopping the loop.
        /// </summary>
        public static void Main(string[] args)
        {
            // --tv anywhere among the arguments selects the TV activity and, before any app code
            // runs, sets QUASABEX_IDIOM to "TV".
            var tv = Array.IndexOf(args, "--tv") >= 0;
            if (tv)
            {
                Environment.SetEnvironmentVariable("QUASABEX_IDIOM", "TV");
            }

            // The meter listener starts before the activity, so requests made during startup are
            // counted too.
            WatchRequests();
            Activity activity = tv ? new TvMainActivity() : new MainActivity();
            // Creates the app as Android would, with no saved state.
            activity.PerformCreate(null);
            Show();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The command is the first word, lowercased, and the trimmed rest is the argument.
                // For example, "Tap  Sign In " gives "tap" and "Sign In".
                var space = line.IndexOf(' ');
                var command = (space < 0 ? line : line.Substring(0, space)).Trim().ToLowerInvariant();
                var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
                try
                {
                    switch (command)
                    {
                        case "tap":
                            if (!TextScreen.Tap(argument))
                                Console.WriteLine($"(nothing shown as \"{argument}\")");
                            break;
                        case "back":
                            if (!TextScreen.Back())
                                Console.WriteLine("(nothing to go back from)");
                            break;
                        case "link":
                            Application.Current.SendOnAppLinkRequestReceived(new Uri(argument));
                            break;
                        case "push":
                            // A payload naming clickName or clickUrl is delivered as an in-app
                            // message click; anything else is delivered as a notification.
                            if (argument.Contains("\"clickName\"") || argument.Contains("\"clickUrl\""))
                                OneSignal.Device.DeliverInAppMessageClick(argument);
                            else
                                OneSignal.Device.DeliverNotification(argument);
                            break;
                        case "key":
                            // Sends a D-pad center key-down, which the TV activity turns into a
                            // "show_controller" message.
                            activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.DpadCenter));
                            break;
                        case "log":
                            PrintLog("Google Analytics", Tracker.Hits);
                            PrintLog("AppCenter", AppCenter.Log);
                            PrintLog("device log", DeviceLog.Entries);
                            // continue skips the screen redraw after the logs.
                            continue;
                        case "quit":
                            return;
                        case "show":
                        // An empty line, like show, just redraws the screen.
                        case "":
                            break;
                        default:
                            Console.WriteLine("commands: tap <text>, back, show, link <uri>, push <json>, key, log, quit");
                            continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine($"({command} failed: {e.Message})");
                }
                Show();
            }
        }

        // What the device has sent to Google Analytics and AppCenter, and its own log.
        private static void PrintLog(string title, List<string> entries)
        {
            Console.WriteLine($"{title}:");
            // Enumerated under a lock on the list itself, so writers that also lock it cannot
            // change it mid-print.
            lock (entries)
            {
                foreach (var entry in entries)
                    Console.WriteLine($"  {entry}");
            }
        }

        /// <summary>
        /// Net count of in-flight HTTP requests: the up-down counter reports +1 when a request
        /// starts and -1 when it ends.
        /// </summary>
        private static long _activeRequests;

        // Counts the app's HTTP requests in flight (the runtime's own http.client.active_requests meter).
        private static void WatchRequests()
        {
            var listener = new MeterListener();
            listener.InstrumentPublished = (instrument, l) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    l.EnableMeasurementEvents(instrument);
            };
            // Measurements can arrive on any thread, hence the Interlocked add.
            listener.SetMeasurementEventCallback<long>((instrument, value, tags, state) => Interlocked.Add(ref _activeRequests, value));
            listener.Start();
        }

        // Lets async work settle (two renders 300 ms apart agree, no request in flight, no queued work, the app idle; at most ~10 s),
        // then prints the screen with the notices ("» " lines, shown once) that came up meanwhile.
        private static void Show()
        {
            var notices = new StringBuilder();
            var screen = Render(notices);
            var process = Process.GetCurrentProcess();
            // The loop stops at the first round where the screen is unchanged, under 15 ms of CPU
            // was used, no request is in flight and the thread pool queue is empty. Otherwise
            // waited runs 0, 300, …, 9900, which is 34 rounds of 300 ms, about 10.2 s.
            for (var waited = 0; waited < 10000; waited += 300)
            {
                process.Refresh();
                var cpu = process.TotalProcessorTime;
                Thread.Sleep(300);
                var next = Render(notices);
                process.Refresh();
                // Less than 15 ms of process CPU time across the 300 ms sleep counts as idle; each
                // Refresh updates the cached total before it is read.
                var idle = (process.TotalProcessorTime - cpu).TotalMilliseconds < 15;
                if (next == screen && idle && Interlocked.Read(ref _activeRequests) == 0 && ThreadPool.PendingWorkItemCount == 0)
                    break;
                screen = next;
            }
            Console.Write(screen);
            Console.Write(notices);
            Console.WriteLine(new string('-', 40));
        }

        /// <summary>
        /// Splits the rendered text into screen lines and "» " notice lines, dropping blank lines
        /// and trailing \r. A throwing render becomes a one-line failure screen, so Show can still
        /// compare renders and finish.
        /// </summary>
        private static string Render(StringBuilder notices)
        {
            string text;
            try
            {
                text = TextScreen.Render();
            }
            catch (Exception e)
            {
                return $"(render failed: {e.Message})" + Environment.NewLine;
            }
            var screen = new StringBuilder();
            foreach (var line in text.Split('\n'))
            {
                if (line.Length == 0)
                    continue;
                (line.StartsWith("» ") ? notices : screen).Append(line.TrimEnd('\r')).Append(Environment.NewLine);
            }
            return screen.ToString();
        }
    }
}
