/*
 * Sets up the app's dependency container, decides the first screen and wires startup services such
 * as crash reporting, analytics and push messages. RegisterTypes runs first and binds four LiteDB
 * stores to one database file, together with the app services, pages and dialogs. OnInitialized
 * then reads the stored token state, the cached list and the catalog type to build the tab layout.
 * OnStart, the app-link handler and InitOneSignal share in-app message state through the
 * IamTriggerKey preference: a link or a notification sets it and a click on the message clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Domain;
using Core.Domain.Constants;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Business.CacheManager;
using Core.Ui.Prism.Business.Data;
using Core.Ui.Prism.Business.Dto;
using GoogleAnalytics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Web;
using System.Net;
using Core.Ui.Prism.MarkupExtensions;
using Core.Domain.Models;
using Com.OneSignal.Abstractions;
using Com.OneSignal;
using System.IO;
using Core.Domain.Repository;
using Core.Domain.Services;
using Core.Ui.Prism.Converters;
using Core.Ui.Prism.Services;
using Core.Ui.Prism.ViewModels;
using Core.Ui.Prism.ViewModels.Dialogs;
using Core.Ui.Prism.ViewModels.TV;
using Core.Ui.Prism.Views;
using Core.Ui.Prism.Views.Dialogs;
using Core.Ui.Prism.Views.TV;

namespace Core.Ui.Prism
{
    public partial class App : PrismApplication
    {
        public App()
                : this(null)
        {
        }

        public App(IPlatformInitializer initializer)
            : base(initializer)
        {
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // All four stores below share this one connection string; the shared connection mode
            // lets several LiteDB instances open the same file under the app data folder.
            var db = $"Filename={Path.Combine(FileSystem.AppDataDirectory, "quasabex.db")};Connection=shared";
            containerRegistry.RegisterInstance<IRepository>(new LiteDbRepo(db));
            containerRegistry.RegisterInstance<IAppConfRepository>(new LiteDbAppConfRepository(db));
            containerRegistry.RegisterInstance<ICacheManager<Catalog>>(new LiteDbCatalogCacheManager(db));
            containerRegistry.RegisterInstance<ICacheManager<MediaObject>>(new LiteDbMediaCacheManager(db));
            // LiteDB maps a type on its first use, which is not safe from the parallel loads of the pages: map the stored types here once
            LiteDB.BsonMapper.Global.ToDocument(new ContentCollectionEntity { Items = new List<CatalogItem> { new CatalogItem() } });
            LiteDB.BsonMapper.Global.ToDocument(new AppConfig());
            LiteDB.BsonMapper.Global.ToDocument(new AppConfigDto { Ads = new Dictionary<string, AdItemDto> { { "", new AdItemDto() } } });
            // The content array holds one instance of each Content subtype, so the mapper learns
            // every derived type, and the page carries an Advert, so that nested type is mapped as
            // well.
            LiteDB.BsonMapper.Global.ToDocument(new CatalogCacheEntry { Contents = new Content[] { new LiveStreamChannel(), new LiveRadio(), new OndemandVideo(), new OndemandAudio() }, CatalogPages = new[] { new CatalogPage { Ad = new Advert() } } });
            LiteDB.BsonMapper.Global.ToDocument(new MediaCacheEntry { Media = new MediaObject() });
            LiteDB.BsonMapper.Global.ToDocument(new KeyValEntity());

            // Services are singletons, so every view model gets the same instance and the state it
            // holds; the two converters below are transient and get a new instance per resolve.
            containerRegistry.RegisterSingleton<ILocalizedResource, LocalizedResource>();
            containerRegistry.RegisterSingleton<HttpApiService>();
            containerRegistry.RegisterSingleton<IAppService, AppService>();
            containerRegistry.RegisterSingleton<ICatalogService, CatalogService>();
            containerRegistry.RegisterSingleton<ITmdbService, TmdbService>();
            containerRegistry.RegisterSingleton<IAdProvider, AdProvider>();
            containerRegistry.RegisterSingleton<IChromeCastService, ChromeCastService>();
            containerRegistry.Register<LocalizeStringConverter>();
            containerRegistry.Register<LocalImagePathConverter>();

            // Pages registered without a view model get theirs from Prism's naming convention; the
            // registered page name is the segment used in navigation URIs such as
            // "NavigationPage|LiveTvPage".
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<AppShellPage>();
            containerRegistry.RegisterForNavigation<AccountPage>();
            containerRegistry.RegisterForNavigation<LiveTvPage, LiveTvPageViewModel>();
            containerRegistry.RegisterForNavigation<RadioPage, RadioPageViewModel>();
            containerRegistry.RegisterForNavigation<OndemandPage, OndemandPageViewModel>();
            containerRegistry.RegisterForNavigation<MyListPage, MyListPageViewModel>();
            containerRegistry.RegisterForNavigation<TvMainPage, TvMainPageViewModel>();
            containerRegistry.RegisterForNavigation<TestPage, TvMainPageViewModel>();
            containerRegistry.RegisterForNavigation<ErrorPage, PremiumContentViewModel>();
            containerRegistry.RegisterForNavigation<PremiumContentPage, PremiumContentViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage>();
            containerRegistry.RegisterForNavigation<VideoPlayerPage>();
            containerRegistry.RegisterForNavigation<LiveDetailPage, LiveDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<VodDetailPage, VodDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<ShowDetailForTvPage, ShowDetailForTvPageViewModel>();
            containerRegistry.RegisterForNavigation<TvShowDetailPage, VodDetailPageViewModel>();

            containerRegistry.RegisterDialog<ProgressDialog, ProgressDialogViewModel>("Processing");
            containerRegistry.RegisterDialog<PremiumContentDialog, PremiumContentDialogViewModel>("PremiumContentDialog");
            containerRegistry.RegisterDialog<RateusDialog, RateusDialogViewModel>("Rateus");
            // With no name given, Prism keys this dialog by its view type name.
            containerRegistry.RegisterDialog<ChromecastDialog, ChromecastDialogViewModel>();
        }

        protected override async void OnInitialized()
        {
            // Loads the XAML resources before any page is built by the navigation below.
            InitializeComponent();

            var appService = Container.Resolve<IAppService>();

            string myListTab = null;
            // The My List tab is offered only to a user whose token has not expired and whose
            // cached "mylist" entry has at least one item; a missing entry or an empty list leaves
            // myListTab null.
            if (!appService.HasAccessTokenExpired())
            {
                var cacheEntity = Container.Resolve<IRepository>().Find<ContentCollectionEntity>("mylist");
                if (cacheEntity != null && cacheEntity.Items.Any())
                {
                    myListTab = "NavigationPage|MyListPage";
                }
            }

            var currentCatalogType = appService.CurrentCatalogType;
            // Live TV is the default first tab; only the Radio and Ondemand catalog types replace
            // it.
            var entryTab = "NavigationPage|LiveTvPage";
            if (currentCatalogType == CatalogType.Radio)
            {
                entryTab = "NavigationPage|RadioPage";
            }
            else if (currentCatalogType == CatalogType.Ondemand)
            {
                entryTab = "NavigationPage|OndemandPage";
            }

            // Any stored language other than "en-US" switches the strings to "bn-BD", so for
            // example a stored "fr-FR" also gives "bn-BD".
            if(Preferences.Get(AppConstants.LanguagePrefKey, "en-US") != "en-US")
            {
                StringResourceExtension.Language = "bn-BD";
            }

            if (!Preferences.ContainsKey("firstlaunch_date"))
            {
                // On first launch the date is recorded and the count starts at 1; later launches
                // add one, so the third launch stores 3, unless the user chose "dontask", which
                // freezes the count.
                Preferences.Set("firstlaunch_date", DateTime.Today);
                Preferences.Set("launch_count", 1);
            }
            else 
            {
                var dontAsk = Preferences.Get("dontask", false);
                if (!dontAsk)
                {
                    var previousCount = Preferences.Get("launch_count", 0);
                    Preferences.Set("launch_count", previousCount + 1);
                }
            }

            // TV devices get a single navigation stack with no tabs, whatever the catalog type or
            // list state; other devices get a tab shell whose tabs follow the order of the
            // createTab values.
            if (DeviceInfo.Idiom == DeviceIdiom.TV)
            {
                await NavigationService.NavigateAsync($"/NavigationPage/TvMainPage");
            }
            else if (myListTab != null)
            {
                await NavigationService.NavigateAsync($"AppShellPage?createTab={entryTab}&createTab={myListTab}&createTab=AccountPage");
            }
            else
            {
                await NavigationService.NavigateAsync($"AppShellPage?createTab={entryTab}&createTab=AccountPage");
            }
        }

        protected override async void OnStart()
        {
            base.OnStart();

            // Analytics and Crashes are started together in one call before push setup.
            AppCenter.Start($"android=APPCENTER_APP_SECRET;", typeof(Analytics), typeof(Crashes));

            InitOneSignal();

            // The push player id is stored as the install id only when one is returned; a null
            // result or an empty id leaves the previous value in place.
            var ids = await OneSignal.Current.IdsAvailableAsync();
            if (!string.IsNullOrEmpty(ids?.PlayerId))
            {
                Preferences.Set(AppConstants.InstallIdPrefKey, ids.PlayerId);
            }

            GoogleAnalyticsService.Init(AppInfo.VersionString);
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            // The URI is lower-cased before the ordinal prefix test, and this prefix is already
            // lower case, so the scheme and host match whatever their case.
            var validLink = $"streamapp://streamapp.example";

            if (!uri.ToString().ToLowerInvariant().StartsWith(validLink, StringComparison.Ordinal))
            {
                // Links outside the app's own scheme and host are dropped without reaching the
                // base handler.
                return;
            }

            var queryString = HttpUtility.ParseQueryString(uri.Query);

            var iamMessage = queryString.Get("iam");
            if (!string.IsNullOrEmpty(iamMessage))
            {
                // An "iam" query value is kept in preferences so the in-app message can be
                // triggered later.
                Preferences.Set(AppConstants.IamTriggerKey, iamMessage);
            }

            var entryTab = "NavigationPage|LiveTvPage";
            // The leading slash makes this an absolute navigation, which replaces the whole stack
            // with a fresh shell opened on Live TV.
            await NavigationService.NavigateAsync($"/AppShellPage?createTab={entryTab}&createTab=AccountPage");

            base.OnAppLinkRequestReceived(uri);
        }

        private void InitOneSignal()
        {
            // The settings turn off the automatic permission prompt and stop in-app message URLs
            // from launching on their own, so clicks are handled below.
            var builder = OneSignal.Current.StartInit("ONESIGNAL_APP_ID").Settings(new Dictionary<string, bool> { { "kOSSettingsKeyAutoPrompt", false }, { "kOSSettingsKeyInAppLaunchURL", false } });

            builder.HandleNotificationReceived(result =>
            {
                var additionalData = result.payload.additionalData;
                // Only payloads carrying an "iam" key change state: the value is saved, set as an
                // in-app message trigger, and the app's Android notifications are cleared.
                if (additionalData != null && additionalData.ContainsKey("iam"))
                {
                    var iamMessage = additionalData["iam"].ToString();
                    Preferences.Set(AppConstants.IamTriggerKey, iamMessage);
                    OneSignal.Current.AddTrigger("iam", iamMessage);
                    OneSignal.Current.ClearAndroidOneSignalNotifications();
                }
            });

            builder.HandleInAppMessageClicked(async action =>
            {
                // The pending trigger is cleared on any click, even one without a URL.
                Preferences.Remove(AppConstants.IamTriggerKey);

                if (!string.IsNullOrEmpty(action.clickUrl))
                {
                    // The click URL is encoded because it travels as a query value inside the
                    // account URL below.
                    var clickUrl = WebUtility.UrlEncode(action.clickUrl);
                    var appService = Container.Resolve<IAppService>();
                    // With a token that has not expired, the browser opens the account login
                    // endpoint with the token and the encoded target as the return URL; otherwise
                    // the raw click URL is opened.
                    if (!appService.HasAccessTokenExpired())
                    {
                        await Browser.OpenAsync($"https://account.streamapp.example/account/loginfromapp?accessToken={appService.GetAccessToken()}&returnUrl={clickUrl}");
                    }
                    else
                    {
                        await Browser.OpenAsync(action.clickUrl);
                    }
                }
            });

            builder.InFocusDisplaying(OSInFocusDisplayOption.Notification)
            .EndInit();
            // Registration comes after EndInit, so it runs with the handlers and settings built
            // above.
            OneSignal.Current.RegisterForPushNotifications();
        }
    }
}
