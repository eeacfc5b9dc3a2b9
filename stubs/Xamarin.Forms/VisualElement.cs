// Stand-in for Xamarin.Forms: VisualElement, View and the Layout bases (visibility, focus, style, triggers, behaviors, children).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1.0);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement),
            propertyChanged: (b, o, n) => ((Element)b).RefreshStyle());

        private static VisualElement _focused;

        public VisualElement()
        {
            Triggers = new ItemList<TriggerBase>(t => t.AttachTo(this), t => t.DetachFrom(this));
            Behaviors = new ItemList<Behavior>(b => b.AttachTo(this), b => b.DetachFrom(this));
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public double HeightRequest
        {
            get => (double)GetValue(HeightRequestProperty);
            set => SetValue(HeightRequestProperty, value);
        }

        public double WidthRequest
        {
            get => (double)GetValue(WidthRequestProperty);
            set => SetValue(WidthRequestProperty, value);
        }

        public bool InputTransparent
        {
            get => (bool)GetValue(InputTransparentProperty);
            set => SetValue(InputTransparentProperty, value);
        }

        public Style Style
        {
            get => (Style)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        public ResourceDictionary Resources
        {
            get => OwnResources;
            set => OwnResources = value;
        }

        public IList<TriggerBase> Triggers { get; }

        public IList<Behavior> Behaviors { get; }

        public double Width { get; private set; } = -1;

        public double Height { get; private set; } = -1;

        public event EventHandler<FocusEventArgs> Focused;

        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// Focus is tracked in one static field shared by all elements, and this method always
        /// returns true. Xamarin.Forms instead passes the request to the platform renderer and
        /// returns whether focus was actually taken.
        /// </summary>
        public bool Focus()
        {
            if (_focused == this)
            {
                return true;
            }
            _focused?.Unfocus();
            _focused = this;
            SetValueFromRenderer(IsFocusedProperty, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (_focused == this)
            {
                _focused = null;
            }
            if (IsFocused)
            {
                SetValueFromRenderer(IsFocusedProperty, false);
                Unfocused?.Invoke(this, new FocusEventArgs(this, false));
            }
        }

        internal void AllocateSize(double width, double height)
        {
            if (Width == width && Height == height)
            {
                return;
            }
            Width = width;
            Height = height;
            OnSizeAllocated(width, height);
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        public LayoutOptions HorizontalOptions
        {
            get => (LayoutOptions)GetValue(HorizontalOptionsProperty);
            set => SetValue(HorizontalOptionsProperty, value);
        }

        public LayoutOptions VerticalOptions
        {
            get => (LayoutOptions)GetValue(VerticalOptionsProperty);
            set => SetValue(VerticalOptionsProperty, value);
        }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout where T : View
    {
        private readonly ItemList<T> _children;

        protected Layout()
        {
            _children = new ItemList<T>(AddLogicalChild, RemoveLogicalChild);
        }

        public IList<T> Children => _children;

        internal override IEnumerable<Element> ShownChildren => _children;
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView),
            propertyChanged: (b, o, n) => ((Element)b).SwapChild((Element)o, (Element)n));

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        internal override IEnumerable<Element> ShownChildren => Content == null ? Enumerable.Empty<Element>() : new Element[] { Content };
    }

    internal static class ElementChildExtensions
    {
        public static void SwapChild(this Element owner, Element oldChild, Element newChild)
        {
            owner.RemoveLogicalChild(oldChild);
            owner.AddLogicalChild(newChild);
        }
    }
}
