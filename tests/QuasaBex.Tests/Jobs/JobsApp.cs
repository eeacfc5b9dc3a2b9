/*
 * Job-test helpers built on the app's container, reached through ContainerLocator, and on the
 * Xamarin.Forms page tree. ClearMyList removes items through the app's service using a token taken
 * by Params, so it only works while a session is signed in. Top walks from the main page down to
 * the visible page, and Find then searches that page's content for a control.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Domain;
using Core.Domain.Exceptions;
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Droid.TV;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuasaBex.Tests.Jobs
{
    // What the job tests share: carol's sign-in through the app's own pages, her list emptied through the app's
    // own service, a later launch of the same install, and the elements of the page on top.
    internal static class JobsApp
    {
        /// <summary>
        /// Each step waits for the text named as its second argument. The final tap on Home waits
        /// for nothing in particular.
        /// </summary>
        public static async Task SignInCarol(AppHarness app)
        {
            await app.Tap("Account", "[Sign in]");
            await app.Tap("Sign in", "Login with Google");
            await app.Tap("Login with Google", "Carol Das");
            await app.Tap("Home");
        }

        public static ApiRequestParameters Params()
        {
            // The access token is read on each call, so the parameters carry whatever session is
            // current at that moment.
            return new ApiRequestParameters("QuasaBex/tests", "android-phone", "jobs-device", AppInfo.BuildString,
                null, ContainerLocator.Container.Resolve<IAppService>().GetAccessToken());
        }

        public static async Task ClearMyList()
        {
            var tmdb = ContainerLocator.Container.Resolve<ITmdbService>();
            IEnumerable<CatalogItem> items;
            try
            {
                items = await tmdb.GetMyList(Params());
            }
            catch (ApiException)
            {
                // When the list cannot be read, nothing is removed and the cleanup ends without an
                // error.
                return;
            }
            // ToList builds a separate list first, so the removals do not run against the sequence
            // being read.
            foreach (var item in items.ToList())
            {
                // Maps each item back to the type names that AddToMyList takes: LiveVideo to
                // "Live", Movie to "Movie", and anything else to "Tv".
                var type = item.ContentCategory == ContentMediaType.LiveVideo ? "Live"
                    : item.ContentCategory == ContentMediaType.Movie ? "Movie" : "Tv";
                await tmdb.RemoveFromMyList(type, item.ContentId, Params());
            }
        }

        // Starts the app again over the app data of the last start.
        public static AppHarness Relaunch()
        {
            var harness = new AppHarness();
            // Returns without waiting for any text; callers wait through their first Tap.
            new MainActivity().PerformCreate(null);
            return harness;
        }

        public static Page Top()
        {
            // A modal page is on top when one exists, the last one pushed; otherwise the search
            // starts from the main page.
            var page = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() ?? Application.Current.MainPage;
            // Unwraps nested containers. For example, a TabbedPage whose current tab is a
            // NavigationPage yields that navigation's current page.
            while (page is NavigationPage || page is TabbedPage)
            {
                page = page is NavigationPage nav ? nav.CurrentPage : ((TabbedPage)page).CurrentPage;
            }
            return page;
        }

        /// <summary>
        /// Depth-first search that returns the first match in child order, or null. Only page,
        /// content view and scroll view content and Layout&lt;View&gt; children are walked, so any
        /// other container ends the search on that branch.
        /// </summary>
        public static T Find<T>(Element element) where T : Element
        {
            if (element is T found)
            {
                return found;
            }
            var children = element switch
            {
                ContentPage page => new Element[] { page.Content },
                ContentView view => new Element[] { view.Content },
                ScrollView scroll => new Element[] { scroll.Content },
                Layout<View> layout => layout.Children.ToArray<Element>(),
                _ => new Element[0]
            };
            return children.Where(c => c != null).Select(Find<T>).FirstOrDefault(c => c != null);
        }
    }
}
