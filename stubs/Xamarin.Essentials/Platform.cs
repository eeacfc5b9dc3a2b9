// Stand-in for Xamarin.Essentials: Platform, Browser (shown on the text screen) and WebAuthenticator (account from QUASABEX_ACCOUNT).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
        }
    }

    public static class Browser
    {
        public static readonly List<string> Opened = new List<string>();

        public static Task OpenAsync(string uri)
        {
            var address = new Uri(uri).ToString();
            lock (Opened)
            {
                Opened.Add(address);
            }
            Xamarin.Forms.TextScreen.Notice("Browser: " + address);
            return Task.CompletedTask;
        }
    }

    public class WebAuthenticatorResult
    {
        public string AccessToken { get; internal set; }
    }

    public static class WebAuthenticator
    {
        // The sign-in stand-in: the account in QUASABEX_ACCOUNT signs in with the provider the url names
        // (its "provider" query value, else its last path segment); the token is "<provider>:<account>".
        public static Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            var account = Environment.GetEnvironmentVariable("QUASABEX_ACCOUNT");
            if (string.IsNullOrEmpty(account))
            {
                throw new TaskCanceledException("Sign-in was cancelled");
            }
            var provider = HttpUtility.ParseQueryString(url.Query).Get("provider")
                ?? url.Segments.Select(s => s.Trim('/')).LastOrDefault(s => s.Length > 0)
                ?? url.Host;
            return Task.FromResult(new WebAuthenticatorResult { AccessToken = $"{provider}:{account}" });
        }
    }
}
