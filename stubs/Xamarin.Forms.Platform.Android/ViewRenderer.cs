// Stand-in for Xamarin.Forms.Platform.Android: ViewRenderer<TView,TNativeView> and ElementChangedEventArgs<T>.
using System;
using System.ComponentModel;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    // What the platform knows of any renderer: it is given its element and disposed.
    internal interface IElementRenderer : IDisposable
    {
        void SetElement(Element element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IElementRenderer
        where TView : View
        where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TView Element { get; private set; }

        protected TNativeView Control { get; private set; }

        /// <summary>
        /// Only stores the control, unlike Xamarin.Forms, which also adds it to this view group as
        /// a child.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void IElementRenderer.SetElement(Element element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= HandlePropertyChanged;
            Element = (TView)element;
            if (Element != null)
                Element.PropertyChanged += HandlePropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= HandlePropertyChanged;
                Element = null;
            }
            base.Dispose(disposing);
        }
    }
}
