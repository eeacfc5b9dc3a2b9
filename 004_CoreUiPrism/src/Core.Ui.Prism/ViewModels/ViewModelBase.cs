/*
 * Shared base for the app's Prism view models: it holds the injected navigation, app, catalog,
 * dialog, event and localization services, and it turns failures into navigation the user can see.
 * The constructor builds two Polly fallback policies. One handles known API exceptions and the
 * other handles everything else, and a combined policy wraps the two for subclasses to run their
 * calls through. GetApiRequestParams refreshes an expired access token from the stored refresh
 * token, signing out if that fails, and then assembles per-request device and client data. The
 * remaining members are navigation hooks and small helpers for sign-out, analytics, browser links
 * and opening the video player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Exceptions;
using Core.Domain.Extensions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Localization;
using Core.Ui.Prism.Views;
using GoogleAnalytics;
using LiteDB;
using Microsoft.AppCenter.Crashes;
using Polly;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core.Ui.Prism.ViewModels
{
    public class ViewModelBase : BindableBase, INavigationAware, INavigatedAware, IInitialize
    {
        protected readonly IAppService SvcApp;
        protected readonly ICatalogService SvcCatalog;
        protected INavigationService NavigationService;
        private readonly IPageDialogService _dlg;
        private readonly IDialogService _svcDlg;
        private readonly global::Prism.Events.IEventAggregator _ea;
        protected readonly ILocalizedResource LocalResource;

        /// <summary>
        /// Handles only the five API-related exception types, swallowing each one and sending the
        /// user to an error page, a login prompt or the premium dialog.
        /// </summary>
        protected readonly AsyncPolicy ApiCallPolicy;
        /// <summary>
        /// Handles every exception except those five, so the two policies never both act on the
        /// same exception.
        /// </summary>
        protected readonly AsyncPolicy CatchAllPolicy;
        /// <summary>
        /// ApiCallPolicy is the outer wrapper and CatchAllPolicy the inner one, so an exception is
        /// first offered to CatchAllPolicy. Only the API types, which CatchAllPolicy skips, reach
        /// ApiCallPolicy.
        /// </summary>
        protected readonly AsyncPolicy CombinedPolicy;
        private bool _isSigningIn;

        /// <summary>
        /// Swallows any exception without taking any action.
        /// </summary>
        protected readonly AsyncPolicy IgnoreAllPolicy = Policy.Handle<Exception>().FallbackAsync(async (ex) => { });

        public ViewModelBase(INavigationService navigationService, IAppService svcApp, ICatalogService svcCatalog,
            global::Prism.Events.IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg,
            IDialogService svcDlg)
        {
            NavigationService = navigationService;
            SvcApp = svcApp;
            SvcCatalog = svcCatalog;
            _ea = ea;
            LocalResource = localResource;
            _dlg = dlg;
            _svcDlg = svcDlg;

            // The fallback action itself does nothing, and all handling happens in the onFallback
            // delegate. It tests the exception type in order, so the specific API cases are
            // decided before the connectivity check.
            ApiCallPolicy = Policy.Handle<HttpRequestException>()
                .Or<AppVersionNotSupportedException>()
                .Or<ContentNotSupportedException>()
                .Or<UnauthorizedApiException>()
                .Or<PremiumContentException>()
                .FallbackAsync(async (ct) => { }, async (ex) =>
                {
                    if (ex is AppVersionNotSupportedException)
                    {
                        // The leading slash makes this an absolute Prism navigation that resets
                        // the page stack. The other cases navigate relative to the current page.
                        await Device.InvokeOnMainThreadAsync(async () =>
                            await NavigationService.NavigateAsync("/ErrorPage", new NavigationParameters
                            {
                                { "error", LocalResource.GetString("VersionNotSupported") },
                                { "btn_label", "Update from Google Play" },
                                { "enable_appstore_link", true }
                            }));
                    }
                    else if (ex is ContentNotSupportedException)
                    {
                        // Shows the exception's own message rather than a localized string.
                        await Device.InvokeOnMainThreadAsync(async () =>
                            await NavigationService.NavigateAsync("ErrorPage", new NavigationParameters
                            {
                                { "error", ex.Message },
                                { "btn_label", "Update from Google Play" },
                                { "enable_appstore_link", true }
                            }));
                    }
                    else if (ex is UnauthorizedApiException)
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                        {
                            // Any open dialog is closed first, and the login page opens only if
                            // the user picks the sign-in button.
                            _ea.GetEvent<CloseDialogEvent>().Publish();
                            if (await _dlg.DisplayAlertAsync(LocalResource.GetString("NeedLogin"),
                                    "This content is not publicly available, To watch this and more, please login. If you get this even after login, please check that your system time is correct.",
                                    LocalResource.GetString("SignIn"),
                                    LocalResource.GetString(StringKeys.Cancel)))
                            {
                                await NavigationService.NavigateAsync("LoginPage");
                            }
                        });
                    }
                    else if (ex is PremiumContentException exPremium)
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                        {
                            _ea.GetEvent<CloseDialogEvent>().Publish();
                            // TV devices get a plain alert. Other devices first log an analytics
                            // event for cast or playback, using an empty id when ContentId is
                            // null, and then open the premium dialog with the current access
                            // token.
                            if (Device.Idiom == TargetIdiom.TV)
                            {
                                await _dlg.DisplayAlertAsync(LocalResource.GetString(StringKeys.QuasabexPremium), LocalResource.GetString(StringKeys.VisitWebToGetPremium),
                                    LocalResource.GetString(StringKeys.Skip));
                            }
                            else
                            {
                                if (exPremium.IsCasting)
                                {
                                    GoogleAnalyticsService.SendPlayEvent("Cast", "GetPremium", exPremium.ContentId ?? "");
                                }
                                else
                                {
                                    GoogleAnalyticsService.SendPlayEvent("Play-Video", "GetPremium", exPremium.ContentId ?? "");
                                }
                                _svcDlg.ShowDialog("PremiumContentDialog", new DialogParameters
                                {
                                    { "accessToken", SvcApp.GetAccessToken() },
                                    { "isForCast", exPremium.IsCasting }
                                });
                            }
                        });
                    }
                    else if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                            await NavigationService.NavigateAsync("ErrorPage?error=" + LocalResource.GetString("NoInternet")));
                    }
                    else
                    {
                        await Device.InvokeOnMainThreadAsync(async () =>
                            await NavigationService.NavigateAsync("ErrorPage", new NavigationParameters
                            {
                                { "error", LocalResource.GetString(StringKeys.CantReachQuasabex) }
                            }));
                    }
                });

            // This predicate excludes exactly the types ApiCallPolicy handles, which keeps the two
            // policies disjoint.
            CatchAllPolicy = Policy.Handle<Exception>(x => !(x is HttpRequestException) && !(x is AppVersionNotSupportedException) &&
                                                           !(x is ContentNotSupportedException) &&
                                                           !(x is UnauthorizedApiException) && !(x is PremiumContentException)).FallbackAsync(async ct => { },
                async ex =>
                {
                    // Reports the exception to crash tracking before navigating. ApiException
                    // messages are shown as they are, and any other exception gets the generic
                    // unexpected-error text.
                    Crashes.TrackError(ex);

                    await Device.InvokeOnMainThreadAsync(async () =>
                        await NavigationService.NavigateAsync("ErrorPage", new NavigationParameters
                        {
                            { "error", ex is ApiException ? ex.Message : LocalResource.GetString(StringKeys.UnexpectedError) }
                        }));
                });

            CombinedPolicy = Policy.WrapAsync(ApiCallPolicy, CatchAllPolicy);
        }

        /// <summary>
        /// True while a token refresh runs; the finally block resets it even if the refresh throws.
        /// </summary>
        public bool IsSigningIn
        {
            get => _isSigningIn;
            set => SetProperty(ref _isSigningIn, value);
        }

        public string AppVersion => $"v{AppInfo.VersionString}";

        /// <summary>
        /// Builds the parameters each API call needs. If the access token has expired and a refresh
        /// token is stored, it refreshes first. With no stored refresh token, the expired access
        /// token is used as it is.
        /// </summary>
        protected async Task<ApiRequestParameters> GetApiRequestParams()
        {
            if (SvcApp.HasAccessTokenExpired())
            {
                var refreshToken =
                    await SecureStorage.GetAsync(AppConstants.RefreshTokenStoreKey);

                if (!string.IsNullOrEmpty(refreshToken))
                {
                    IsSigningIn = true;

                    try
                    {
                        // TV devices and other devices use different client ids for the refresh.
                        var clientId = DeviceInfo.Idiom == DeviceIdiom.TV ? AppConstants.AndroidTvClientId : AppConstants.AndroidAppClientId;
                        var refreshTokenResult = await SvcApp.RefreshToken(clientId, refreshToken);
                        // The returned refresh token replaces the stored one, and subscribers are
                        // told the refresh succeeded.
                        await SecureStorage.SetAsync(AppConstants.RefreshTokenStoreKey, refreshTokenResult.RefreshToken);
                        _ea.GetEvent<TokenRefreshedEvent>().Publish(true);
                    }
                    catch (RefreshTokenException e)
                    {
                        // Subscription state is read before SignOut runs. The signed-out alert is
                        // shown only to users who were not subscribed.
                        var isPremium = SvcApp.GetProfile()?.IsSubscribed ?? false;
                        await SignOut();
                        _ea.GetEvent<TokenRefreshedEvent>().Publish(false);

                        Crashes.TrackError(e);

                        if (!isPremium)
                        {
                            await _dlg.DisplayAlertAsync(LocalResource.GetString(StringKeys.YouHaveBeenSignedOut), LocalResource.GetString(StringKeys.SignedOutReasonNoSub), LocalResource.GetString(StringKeys.Ok));
                        }
                    }
                    finally
                    {
                        IsSigningIn = false;
                    }
                }
            }

            var accessToken = SvcApp.GetAccessToken();
            string installationId = Preferences.Get(AppConstants.InstallIdPrefKey, "");
            // Joins six device properties with colons. Its MD5 hex form below becomes the client
            // id, so the same device traits always give the same id.
            var deviceId = $"{DeviceInfo.Model}:{DeviceInfo.Manufacturer}:{DeviceInfo.Name}:{DeviceInfo.VersionString}:{DeviceInfo.Idiom}:{DeviceInfo.DeviceType}";

            var cId = Md5Hash(deviceId);
            var build = AppInfo.BuildString;
            // Lowercased platform and idiom joined by a hyphen; for example, an Android phone
            // gives "android-phone".
            var cType = $"{DeviceInfo.Platform.ToString().ToLowerInvariant()}-{DeviceInfo.Idiom.ToString().ToLowerInvariant()}";
            return new ApiRequestParameters($"QuasaBex/{AppInfo.VersionString} ({DeviceInfo.Platform} {DeviceInfo.Idiom} {DeviceInfo.VersionString}; {DeviceInfo.Name}; {DeviceInfo.Model} {DeviceInfo.Manufacturer};)", cType, cId, build, null, accessToken)
            {
                AppcenterInstallId = installationId,
                DeviceModel = DeviceInfo.Model,
                OsVersion = DeviceInfo.VersionString,
                DeviceManufacturer = DeviceInfo.Manufacturer,
                DeviceType = DeviceInfo.DeviceType.ToString()
            };
        }

        /// <summary>
        /// Hashes the UTF-8 bytes with MD5 and returns 32 lowercase hex characters, two for each
        /// byte of the 16-byte digest.
        /// </summary>
        private string Md5Hash(string strToHash)
        {
            var md5 = MD5.Create("MD5");

            var data = md5.ComputeHash(Encoding.UTF8.GetBytes(strToHash));

            var sBuilder = new StringBuilder(data.Length * 2); // Each byte as hex is 2 chars
            foreach (var t in data)
            {
                sBuilder.AppendFormat("{0:x2}", t); // x2 - as lowercase hex
            }

            return sBuilder.ToString();
        }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Closes any open dialog whenever the page is left, so a dialog does not stay on screen
        /// over the next page.
        /// </summary>
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
            _ea.GetEvent<CloseDialogEvent>().Publish();
        }

        /// <summary>
        /// A retry key reruns Initialize with the same parameters, while auth_required sends the
        /// user to login instead. When both keys are present, retry wins.
        /// </summary>
        public virtual async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("retry"))
            {
                Initialize(parameters);
            }
            else if (parameters.ContainsKey("auth_required"))
            {
                await NavigationService.NavigateAsync("LoginPage");
            }
        }

        /// <summary>
        /// Navigates to the error page and returns false when there is no internet access; callers
        /// are expected to stop their work on false.
        /// </summary>
        protected async Task<bool> CheckInternet()
        {
            if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                await NavigationService.NavigateAsync("ErrorPage?error=" + AppResources.NoInternet);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the local database file from the app data folder. File.Delete raises no error if
        /// the file is already gone.
        /// </summary>
        protected void DeleteCacheDb()
        {
            File.Delete(Path.Combine(FileSystem.AppDataDirectory, "quasabex.db"));
        }

        /// <summary>
        /// With the refresh token removed, the next expired-token check in GetApiRequestParams
        /// skips the refresh. The cached database is deleted as well.
        /// </summary>
        protected async Task SignOut()
        {
            SecureStorage.Remove(AppConstants.RefreshTokenStoreKey);

            DeleteCacheDb();
        }

        /// <summary>
        /// Maps the profile to an analytics user type: no profile gives public, a subscriber gives
        /// premium, and any other signed-in user gives auth.
        /// </summary>
        protected void SetUserType()
        {
            var userType = "public";
            var p = SvcApp.GetProfile();
            if (p != null) userType = p.IsSubscribed ? "premium" : "auth";

            GoogleAnalyticsService.SetUserType(userType);
        }

        protected async Task MessageUs()
        {
             // Opens the feedback address taken from the app configuration in the system browser.
             await Browser.OpenAsync(SvcApp.GetAppConfig().FeedbackUrl);
        }

        protected async Task GotoSubscription()
        {
            // The return address is URL-encoded so it stays a single query value. The current
            // access token is passed in the same query string.
            var returnUrl = WebUtility.UrlEncode("https://www.streamapp.example/subscription/intro");
            await Browser.OpenAsync($"https://account.streamapp.example/account/loginfromapp?accessToken={SvcApp.GetAccessToken()}&returnUrl={returnUrl}");
        }

        protected async Task NavigateToVideoPlayer(string contentId, string title, MediaObject media, bool isLive = false, bool retryOnError = false,
            bool modalNav = true)
        {
            var vpPage = nameof(VideoPlayerPage);

            var customHeaders = "";
            // Only the first header key other than Referer is forwarded, as one key:value string,
            // and Referer is sent as its own parameter. Missing media or headers leave the string
            // empty.
            var customHeaderKey =
                media?.PlayerHttpRequestHeaders?.Keys?.FirstOrDefault(x => x != "Referer");

            if (customHeaderKey != null)
            {
                var customHeaderValue = media.PlayerHttpRequestHeaders.GetValue(customHeaderKey);
                customHeaders = $"{customHeaderKey}:{customHeaderValue}";
            }

            var referrer = media?.PlayerHttpRequestHeaders?.GetValue("Referer");

            // When media is null, every media-derived parameter is null. modalNav is passed
            // through as Prism's modal-navigation flag.
            await NavigationService.NavigateAsync(vpPage, new NavigationParameters
                    {
                        { "contentId", contentId },
                        { "title", title },
                        { "isLive", isLive },
                        { "retryOnError", retryOnError },
                        { "mediaType", media?.MimeType.GetDescription() },
                        { "playerAgent", media?.PlayerUserAgent },
                        { "referrer", referrer },
                        { "customHeader", customHeaders },
                        { "monetize", media?.Monetize },
                        { "vastTag", media?.AdTag },
                        { "mediaUrl", media?.MediaUrl },
                        { "webUrl", media?.WebUrl }
                    }
                , modalNav);
        }
    }
}
