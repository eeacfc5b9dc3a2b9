// Stand-in for Xamarin.Forms: pages (Page, ContentPage, NavigationPage, TabbedPage), INavigation and the page lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Only the two stacks and the modal push and pop are declared here. The Xamarin.Forms
    /// interface also has PushAsync, PopAsync, PopToRootAsync, InsertPageBefore and RemovePage.
    /// </summary>
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        IReadOnlyList<Page> ModalStack { get; }

        Task<Page> PopModalAsync();

        Task PushModalAsync(Page page);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    // Page.Navigation: the stack of the nearest NavigationPage up the tree; modals go to the Application.
    internal sealed class PageNavigation : INavigation
    {
        private readonly Page _page;

        public PageNavigation(Page page)
        {
            _page = page;
        }

        private static Application App => Application.Current ?? throw new InvalidOperationException("No Application.Current for modal navigation");

        public IReadOnlyList<Page> NavigationStack
        {
            get
            {
                for (Element e = _page; e != null; e = e.Parent)
                {
                    if (e is NavigationPage navigationPage)
                    {
                        return navigationPage.Stack.ToList();
                    }
                }
                return new List<Page>();
            }
        }

        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalPages.ToList() ?? new List<Page>();

        public Task<Page> PopModalAsync() => App.PopModal();

        public Task PushModalAsync(Page page) => App.PushModal(page);
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));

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
            // The page is given a fixed size on its first appearing, with the size picked by
            // Device.Idiom. In Xamarin.Forms, SendAppearing does not size the page; the platform
            // renderer lays it out.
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
            PushAsync(root);
        }

        internal IReadOnlyList<Page> Stack => _stack;

        public Page CurrentPage => _stack.LastOrDefault();

        public event EventHandler<NavigationEventArgs> Popped;

        internal override Page VisibleChild => CurrentPage;

        internal override IEnumerable<Element> ShownChildren => CurrentPage == null ? Enumerable.Empty<Element>() : new Element[] { CurrentPage };

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);

        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);

        public Task PushAsync(Page page)
        {
            var previous = CurrentPage;
            // Nothing stops a null page or one that already has a parent from being pushed, so the
            // same page can sit in the stack twice. Xamarin.Forms throws InvalidOperationException
            // for a page that already has a parent.
            _stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                previous?.SendDisappearing();
                page.SendAppearing();
            }
            return Task.CompletedTask;
        }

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
                // Only PropertyChanged is raised for the switch here. The Xamarin.Forms MultiPage
                // also raises its CurrentPageChanged event.
                OnPropertyChanged(nameof(CurrentPage));
                if (HasAppeared)
                {
                    value?.SendAppearing();
                }
            }
        }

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
