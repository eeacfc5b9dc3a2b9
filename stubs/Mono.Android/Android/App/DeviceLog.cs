// Stand-in for Mono.Android: the record of calls that only change the device (system UI, picture-in-picture, toasts).
using System;
using System.Collections.Generic;

namespace Android.App
{
    public static class DeviceLog
    {
        public static readonly List<string> Entries = new List<string>();

        // Raised for what the user would see on the device (toasts); the Forms platform stand-in shows it.
        public static event Action<string> Shown;

        public static void Record(string entry)
        {
            lock (Entries)
                Entries.Add(entry);
        }

        public static void Show(string line)
        {
            Record(line);
            Shown?.Invoke(line);
        }
    }
}
