// Stand-in for Prism (Prism.Navigation, Prism.AppModel): the navigation service over the Forms stand-in's pages, and the aware interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.AppModel
{
    public interface IPageLifecycleAware
    {
        void OnAppearing();

        void OnDisappearing();
    }
}

namespace Prism.Navigation
{
    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    public interface INavigationService
    {
        /// <summary>
        /// These return a plain Task here; Prism's NavigateAsync and GoBackAsync return
        /// Task&lt;INavigationResult&gt;, which carries success or the exception.
        /// </summary>
        Task NavigateAsync(string name);

        Task NavigateAsync(string name, INavigationParameters parameters);

        Task NavigateAsync(string name, INavigationParameters parameters, bool? useModalNavigation);

        Task GoBackAsync();

        Task GoBackAsync(INavigationParameters parameters);
    }

    // One service for the app: it navigates from the page shown now (or from a given element's page).
    public class PageNavigationService : INavigationService
    {
        private readonly IContainerProvider _container;
        private readonly Application _application;
        private bool _navigating;
        private int _creating;
        private readonly List<Func<Task>> _deferred = new List<Func<Task>>();

        /// <summary>
        /// One instance serves every page here; Prism resolves a separate navigation service per
        /// page, bound to that page, which is where its relative navigation starts from.
        /// </summary>
        public PageNavigationService(IContainerProvider container, Application application)
        {
            _container = container;
            _application = application;
            _application.ModalPopped += (s, e) => OnPoppedByPlatform(e.Modal);
        }

        public Task NavigateAsync(string name) => NavigateAsync(name, null, null);

        public Task NavigateAsync(string name, INavigationParameters parameters) => NavigateAsync(name, parameters, null);

        public Task NavigateAsync(string name, INavigationParameters parameters, bool? useModalNavigation) =>
            NavigateFromAsync(null, name, parameters, useModalNavigation);

        public Task GoBackAsync() => GoBackAsync(null);

        public async Task GoBackAsync(INavigationParameters parameters)
        {
            try
            {
                var top = TopPage();
                var navigationPage = FindNavigationPage(top);
                Page popped;
                _navigating = true;
                try
                {
                    if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
                    {
                        popped = await navigationPage.PopAsync();
                    }
                    else if (ModalStack.Count > 0)
                    {
                        popped = await _application.MainPage.Navigation.PopModalAsync();
                    }
                    else
                    {
                        // Having nothing to pop ends quietly here; Prism reports an unsuccessful
                        // result when it cannot pop the application's main page.
                        return;
                    }
                }
                finally
                {
                    _navigating = false;
                }
                // The popped page is not destroyed here; Prism calls IDestructible.Destroy on the
                // removed page and its view model.
                NavigatedBack(popped, parameters);
            }
            catch (Exception e)
            {
                // Failures go to standard error and the task still completes normally; Prism hands
                // them back in the navigation result's Exception.
                Failed("GoBack", e);
            }
        }

        // source: an element whose page the navigation is relative to (NavigateTo extension); null = the page shown now.
        internal async Task NavigateFromAsync(Element source, string uri, INavigationParameters parameters, bool? useModalNavigation)
        {
            try
            {
                await Navigate(source, uri, parameters, useModalNavigation);
            }
            catch (Exception e)
            {
                Failed(uri, e);
            }
        }

        private async Task Navigate(Element source, string uri, INavigationParameters parameters, bool? useModalNavigation)
        {
            var absolute = uri.StartsWith("/", StringComparison.Ordinal);
            var queryStart = uri.IndexOf('?');
            // Only the first '?' splits path from query, so 'A?x=1/B' navigates to A alone with x
            // = '1/B'; Prism gives each segment its own query.
            var path = queryStart < 0 ? uri : uri.Substring(0, queryStart);
            var names = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0)
            {
                throw new ArgumentException($"No page named in '{uri}'");
            }

            // Every segment gets its own query (only the last has one here) plus the given parameters.
            var pages = new List<Page>();
            var segmentParameters = new List<INavigationParameters>();
            // A page navigating from its Initialize, before it is shown: as Forms queues pushes of a page not yet shown, go once it is.
            lock (_deferred)
            {
                if (_creating > 0)
                {
                    _deferred.Add(() => Navigate(source, uri, parameters, useModalNavigation));
                    return;
                }
                _creating++;
            }
            try
            {
                for (var i = 0; i < names.Length; i++)
                {
                    var navParameters = new NavigationParameters(i == names.Length - 1 && queryStart >= 0 ? uri.Substring(queryStart + 1) : null);
                    foreach (var pair in parameters ?? new NavigationParameters())
                    {
                        navParameters.Add(pair.Key, pair.Value);
                    }
                    segmentParameters.Add(navParameters);
                    pages.Add(CreatePage(names[i], navParameters));
                }
            }
            finally
            {
                lock (_deferred)
                {
                    _creating--;
                }
            }

            // Later segments go into the NavigationPage before them, else they are pushed modally once shown.
            var first = pages[0];
            var shownCount = 1;
            while (shownCount < pages.Count && pages[shownCount - 1] is NavigationPage container)
            {
                await container.PushAsync(pages[shownCount]);
                shownCount++;
            }

            var sourcePage = FindPage(source);
            var from = sourcePage ?? CurrentPage();
            // No IConfirmNavigation check happens before leaving the current page; Prism asks the
            // page and its view model first and stops if they refuse.
            _navigating = true;
            try
            {
                if (absolute || _application.MainPage == null)
                {
                    _application.MainPage = first;
                }
                else
                {
                    var target = source != null ? FindNavigationPageAbove(sourcePage) : FindNavigationPage(TopPage());
                    if (useModalNavigation == true || first is NavigationPage || first is TabbedPage || target == null)
                    {
                        await _application.MainPage.Navigation.PushModalAsync(first);
                    }
                    else
                    {
                        await target.PushAsync(first);
                    }
                }
            }
            finally
            {
                _navigating = false;
            }

            if (from != null)
            {
                Invoke<INavigatedAware>(from, a => a.OnNavigatedFrom(segmentParameters[0]));
            }
            NavigatedTo(first, segmentParameters[0]);
            for (var i = 1; i < pages.Count; i++)
            {
                if (i >= shownCount)
                {
                    await _application.MainPage.Navigation.PushModalAsync(pages[i]);
                }
                NavigatedTo(pages[i], segmentParameters[i]);
            }

            List<Func<Task>> deferred;
            lock (_deferred)
            {
                deferred = _deferred.ToList();
                _deferred.Clear();
            }
            foreach (var next in deferred)
            {
                await next();
            }
        }

        private Page CreatePage(string name, INavigationParameters parameters)
        {
            var page = (Page)_container.Resolve(typeof(object), name);
            if (page.BindingContext == null && ViewModelLocator.GetAutowireViewModel(page) != false)
            {
                ViewModelLocationProvider.AutoWireViewModel(page);
            }
            page.Appearing += (s, e) => Invoke<IPageLifecycleAware>(page, a => a.OnAppearing());
            page.Disappearing += (s, e) => Invoke<IPageLifecycleAware>(page, a => a.OnDisappearing());
            if (page is NavigationPage navigationPage)
            {
                navigationPage.Popped += (s, e) => OnPoppedByPlatform(e.Page);
            }
            // Only createTab is read; a selectedTab parameter is ignored here, whereas Prism
            // selects the named tab.
            if (page is TabbedPage tabbedPage)
            {
                foreach (var tab in parameters.GetValues<string>("createTab"))
                {
                    tabbedPage.Children.Add(CreateTab(tab, parameters));
                }
            }
            Initialize(page, parameters);
            return page;
        }

        // "NavigationPage|LiveTvPage": a NavigationPage whose root is LiveTvPage, titled like its root.
        private Page CreateTab(string tab, INavigationParameters parameters)
        {
            var names = tab.Split('|', StringSplitOptions.RemoveEmptyEntries);
            var tabPage = CreatePage(names[0], parameters);
            var root = tabPage;
            foreach (var name in names.Skip(1))
            {
                var child = CreatePage(name, parameters);
                if (root is NavigationPage navigationPage)
                {
                    navigationPage.PushAsync(child).GetAwaiter().GetResult();
                }
                root = child;
            }
            if (root != tabPage)
            {
                tabPage.Title = root.Title;
                tabPage.IconImageSource = root.IconImageSource;
            }
            return tabPage;
        }

        private static void Initialize(Page page, INavigationParameters parameters)
        {
            Invoke<IAutoInitialize>(page, a => AutoInitializer.Fill(a, parameters));
            Invoke<IInitialize>(page, a => a.Initialize(parameters));
        }

        private void NavigatedBack(Page popped, INavigationParameters parameters)
        {
            // No navigation mode entry is added; Prism puts one in the parameters (Back here, New
            // on forward navigation) for GetNavigationMode to read.
            var back = new NavigationParameters();
            foreach (var pair in parameters ?? new NavigationParameters())
            {
                back.Add(pair.Key, pair.Value);
            }
            Invoke<INavigatedAware>(popped, a => a.OnNavigatedFrom(back));
            var current = CurrentPage();
            if (current != null)
            {
                Invoke<INavigatedAware>(current, a => a.OnNavigatedTo(back));
            }
        }

        // Back button (NavigationPage.Popped / Application.ModalPopped) when Prism did not pop the page itself.
        private void OnPoppedByPlatform(Page popped)
        {
            if (!_navigating)
            {
                NavigatedBack(popped, null);
            }
        }

        private static void NavigatedTo(Page page, INavigationParameters parameters)
        {
            Invoke<INavigatedAware>(page, a => a.OnNavigatedTo(parameters));
            var child = Child(page);
            if (child != null)
            {
                NavigatedTo(child, parameters);
            }
        }

        private static void Invoke<T>(Page page, Action<T> action)
        {
            if (page is T onPage)
            {
                action(onPage);
            }
            if (page.BindingContext is T onViewModel && !ReferenceEquals(page.BindingContext, page))
            {
                action(onViewModel);
            }
        }

        private IReadOnlyList<Page> ModalStack =>
            _application.MainPage?.Navigation.ModalStack ?? (IReadOnlyList<Page>)Array.Empty<Page>();

        private Page TopPage() => ModalStack.Count > 0 ? ModalStack[ModalStack.Count - 1] : _application.MainPage;

        private Page CurrentPage()
        {
            var page = TopPage();
            while (page != null && Child(page) != null)
            {
                page = Child(page);
            }
            return page;
        }

        private static Page Child(Page page) => page switch
        {
            NavigationPage navigationPage => navigationPage.CurrentPage,
            TabbedPage tabbedPage => tabbedPage.CurrentPage,
            _ => null
        };

        private static NavigationPage FindNavigationPage(Page page)
        {
            while (page is TabbedPage tabbedPage)
            {
                page = tabbedPage.CurrentPage;
            }
            return page as NavigationPage;
        }

        private static Page FindPage(Element element)
        {
            while (element != null && !(element is Page))
            {
                element = element.Parent;
            }
            return (Page)element;
        }

        private static NavigationPage FindNavigationPageAbove(Element element)
        {
            while (element != null && !(element is NavigationPage))
            {
                element = element.Parent;
            }
            return (NavigationPage)element;
        }

        private static void Failed(string uri, Exception e) => Console.Error.WriteLine($"Prism navigation '{uri}' failed: {e}");
    }
}
