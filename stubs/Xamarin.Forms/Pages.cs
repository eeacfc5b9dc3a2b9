// Stand-in for Xamarin.Forms: pages (Page, ContentPage, NavigationPage, TabbedPage), INavigation and the page lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        IReadOnlyList<Page> ModalStack { get; }

        void InsertPageBefore(Page page, Page before);

        Task<Page> PopAsync();

        Task<Page> PopAsync(bool animated);

        Task<Page> PopModalAsync();

        Task<Page> PopModalAsync(bool animated);

        Task PopToRootAsync();

        Task PopToRootAsync(bool animated);

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task PushModalAsync(Page page);

        Task PushModalAsync(Page page, bool animated);

        void RemovePage(Page page);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    // Page.Navigation: pushes go to the nearest NavigationPage up the tree, modals to the Application.
    internal sealed class PageNavigation : INavigation
    {
        private readonly Page _page;

        public PageNavigation(Page page)
        {
            _page = page;
        }

        private NavigationPage Host
        {
            get
            {
                for (Element e = _page; e != null; e = e.Parent)
                {
                    if (e is NavigationPage navigationPage)
                    {
                        return navigationPage;
                    }
                }
                return null;
            }
        }

        private NavigationPage RequiredHost => Host ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");

        private static Application App => Application.Current ?? throw new InvalidOperationException("No Application.Current for modal navigation");

        public IReadOnlyList<Page> NavigationStack => Host?.Stack.ToList() ?? new List<Page>();

        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalPages.ToList() ?? new List<Page>();

        public void InsertPageBefore(Page page, Page before) => RequiredHost.InsertPageBefore(page, before);

        public Task<Page> PopAsync() => RequiredHost.PopAsync();

        public Task<Page> PopAsync(bool animated) => RequiredHost.PopAsync();

        public Task<Page> PopModalAsync() => App.PopModal();

        public Task<Page> PopModalAsync(bool animated) => App.PopModal();

        public Task PopToRootAsync() => RequiredHost.PopToRootAsync();

        public Task PopToRootAsync(bool animated) => RequiredHost.PopToRootAsync();

        public Task PushAsync(Page page) => RequiredHost.PushAsync(page);

        public Task PushAsync(Page page, bool animated) => RequiredHost.PushAsync(page);

        public Task PushModalAsync(Page page) => App.PushModal(page);

        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);

        public void RemovePage(Page page) => RequiredHost.RemovePage(page);
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));

        private bool _hasAppeared;

        public Page()
        {
            Navigation = new PageNavigation(this);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        [System.ComponentModel.TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public INavigation Navigation { get; }

        public event EventHandler Appearing;

        public event EventHandler Disappearing;

        // The child page that is on screen with this one (navigation top, selected tab).
        internal virtual Page VisibleChild => null;

        internal bool HasAppeared => _hasAppeared;

        public void SendAppearing()
        {
            if (_hasAppeared)
            {
                return;
            }
            _hasAppeared = true;
            var phone = Device.Idiom != TargetIdiom.TV;
            AllocateSize(phone ? 411 : 960, phone ? 823 : 540);
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            VisibleChild?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!_hasAppeared)
            {
                return;
            }
            VisibleChild?.SendDisappearing();
            _hasAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        // A modal page closes itself; other pages leave Back to their container.
        protected virtual bool OnBackButtonPressed()
        {
            var app = Parent as Application;
            if (app == null || app.MainPage == this || !app.ModalPages.Contains(this))
            {
                return false;
            }
            Navigation.PopModalAsync();
            return true;
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage),
            propertyChanged: (b, o, n) => ((Element)b).SwapChild((Element)o, (Element)n));

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        internal override IEnumerable<Element> ShownChildren => Content == null ? Enumerable.Empty<Element>() : new Element[] { Content };
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage),
            propertyChanged: (b, o, n) => (b as Element)?.SwapChild((Element)o, (Element)n));

        private readonly List<Page> _stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushPage(root);
        }

        internal IReadOnlyList<Page> Stack => _stack;

        public Page CurrentPage => _stack.LastOrDefault();

        public Page RootPage => _stack.FirstOrDefault();

        public event EventHandler<NavigationEventArgs> Pushed;

        public event EventHandler<NavigationEventArgs> Popped;

        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        internal override Page VisibleChild => CurrentPage;

        internal override IEnumerable<Element> ShownChildren => CurrentPage == null ? Enumerable.Empty<Element>() : new Element[] { CurrentPage };

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);

        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);

        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);

        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);

        private void PushPage(Page page)
        {
            var previous = CurrentPage;
            _stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                previous?.SendDisappearing();
                page.SendAppearing();
            }
        }

        public Task PushAsync(Page page)
        {
            PushPage(page);
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task PushAsync(Page page, bool animated) => PushAsync(page);

        public Task<Page> PopAsync()
        {
            if (_stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            var page = CurrentPage;
            _stack.RemoveAt(_stack.Count - 1);
            if (HasAppeared)
            {
                page.SendDisappearing();
            }
            RemoveLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                CurrentPage.SendAppearing();
            }
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task<Page> PopAsync(bool animated) => PopAsync();

        public Task PopToRootAsync()
        {
            if (_stack.Count <= 1)
            {
                return Task.CompletedTask;
            }
            var top = CurrentPage;
            if (HasAppeared)
            {
                top.SendDisappearing();
            }
            foreach (var page in _stack.Skip(1).ToList())
            {
                _stack.Remove(page);
                RemoveLogicalChild(page);
            }
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                CurrentPage.SendAppearing();
            }
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(top));
            return Task.CompletedTask;
        }

        public Task PopToRootAsync(bool animated) => PopToRootAsync();

        internal void InsertPageBefore(Page page, Page before)
        {
            var index = _stack.IndexOf(before);
            if (index < 0)
            {
                throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            }
            _stack.Insert(index, page);
            AddLogicalChild(page);
        }

        internal void RemovePage(Page page)
        {
            if (page == CurrentPage)
            {
                PopAsync();
                return;
            }
            if (_stack.Remove(page))
            {
                RemoveLogicalChild(page);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            if (_stack.Count > 1)
            {
                PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class MultiPage<T> : Page where T : Page
    {
        private readonly ItemList<T> _children;
        private T _current;

        protected MultiPage()
        {
            _children = new ItemList<T>(OnChildPageAdded, OnChildPageRemoved);
        }

        public IList<T> Children => _children;

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (_current == value)
                {
                    return;
                }
                var previous = _current;
                _current = value;
                if (HasAppeared)
                {
                    previous?.SendDisappearing();
                }
                OnPropertyChanged(nameof(CurrentPage));
                if (HasAppeared)
                {
                    value?.SendAppearing();
                }
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CurrentPageChanged;

        internal override Page VisibleChild => CurrentPage;

        internal override IEnumerable<Element> ShownChildren => CurrentPage == null ? Enumerable.Empty<Element>() : new Element[] { CurrentPage };

        private void OnChildPageAdded(T page)
        {
            AddLogicalChild(page);
            if (_current == null)
            {
                CurrentPage = page;
            }
        }

        private void OnChildPageRemoved(T page)
        {
            RemoveLogicalChild(page);
            if (_current == page)
            {
                CurrentPage = _children.FirstOrDefault();
            }
        }

        protected override bool OnBackButtonPressed() => CurrentPage?.SendBackButtonPressed() ?? false;
    }

    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public Color SelectedTabColor
        {
            get => (Color)GetValue(SelectedTabColorProperty);
            set => SetValue(SelectedTabColorProperty, value);
        }
    }
}
