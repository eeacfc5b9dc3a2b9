// Stand-in for Xamarin.Forms: Application (MainPage, resources, modal stack, lifecycle, app links).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class ModalPoppedEventArgs : EventArgs
    {
        public ModalPoppedEventArgs(Page modal)
        {
            Modal = modal;
        }

        public Page Modal { get; }
    }

    public class Application : Element
    {
        private static Application _current;
        private readonly List<Page> _modalPages = new List<Page>();
        private Page _mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current
        {
            get => _current;
            set => _current = value;
        }

        public Page MainPage
        {
            get => _mainPage;
            // A null page is accepted here and leaves the screen empty; Xamarin.Forms throws
            // ArgumentNullException when MainPage is set to null.
            set
            {
                if (_mainPage == value)
                {
                    return;
                }
                var old = _mainPage;
                // A new root replaces the whole screen, modal pages included.
                foreach (var modal in _modalPages.AsEnumerable().Reverse().ToList())
                {
                    _modalPages.Remove(modal);
                    modal.SendDisappearing();
                    RemoveLogicalChild(modal);
                }
                if (old != null)
                {
                    old.SendDisappearing();
                    RemoveLogicalChild(old);
                }
                _mainPage = value;
                if (value != null)
                {
                    AddLogicalChild(value);
                }
                OnPropertyChanged(nameof(MainPage));
                value?.SendAppearing();
            }
        }

        public ResourceDictionary Resources
        {
            get => OwnResources;
            set => OwnResources = value;
        }

        internal IReadOnlyList<Page> ModalPages => _modalPages;

        public event EventHandler<ModalPoppedEventArgs> ModalPopped;

        internal override IEnumerable<Element> ShownChildren =>
            (_modalPages.Count > 0 ? _modalPages.Last() : _mainPage) is Page top ? new Element[] { top } : Enumerable.Empty<Element>();

        internal Task PushModal(Page page)
        {
            var below = _modalPages.Count > 0 ? _modalPages.Last() : _mainPage;
            _modalPages.Add(page);
            AddLogicalChild(page);
            below?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            if (_modalPages.Count == 0)
            {
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            }
            var page = _modalPages.Last();
            _modalPages.RemoveAt(_modalPages.Count - 1);
            page.SendDisappearing();
            RemoveLogicalChild(page);
            (_modalPages.Count > 0 ? _modalPages.Last() : _mainPage)?.SendAppearing();
            ModalPopped?.Invoke(this, new ModalPoppedEventArgs(page));
            return Task.FromResult(page);
        }

        // Lifecycle calls made by the host (the Android activity stand-in).
        public void SendStart() => OnStart();

        public void SendOnAppLinkRequestReceived(Uri uri) => OnAppLinkRequestReceived(uri);

        protected virtual void OnStart()
        {
        }

        protected virtual void OnAppLinkRequestReceived(Uri uri)
        {
        }
    }
}
