// Stand-in for Microsoft.AppCenter: Start, Analytics and Crashes, keeping what they were sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Start only adds the secret and service names to Log, whereas the real AppCenter.Start
        /// configures and starts those services.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            lock (Log)
            {
                Log.Add($"Start {appSecret} [{string.Join(", ", services.Select(s => s.Name))}]");
            }
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static readonly List<(Exception Error, IDictionary<string, string> Properties)> Errors =
            new List<(Exception, IDictionary<string, string>)>();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (Errors)
            {
                Errors.Add((exception, properties));
            }
            lock (AppCenter.Log)
            {
                AppCenter.Log.Add($"Error {exception?.GetType().Name}: {exception?.Message}");
            }
        }
    }
}
