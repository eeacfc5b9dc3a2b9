// Stand-in for Xamarin.Forms: DataTemplate(+Selector), items layouts, ItemsView/CollectionView/CarouselView and BindableLayout, which make one view per item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class DataTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type)
        {
            LoadTemplate = () => Activator.CreateInstance(type);
        }

        public DataTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (LoadTemplate == null)
            {
                throw new InvalidOperationException("LoadTemplate should not be null");
            }
            return LoadTemplate();
        }

        // The view for one item: the item becomes its BindingContext; no template shows the item's text.
        internal static View CreateItemView(DataTemplate template, object item, BindableObject container)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, container);
            }
            var view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            return view;
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            if (template is DataTemplateSelector)
            {
                throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            }
            return template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public interface IItemsLayout
    {
    }

    public abstract class ItemsLayout : BindableObject, IItemsLayout
    {
        protected ItemsLayout(ItemsLayoutOrientation orientation)
        {
            Orientation = orientation;
        }

        public ItemsLayoutOrientation Orientation { get; set; }
    }

    public class LinearItemsLayout : ItemsLayout
    {
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(LinearItemsLayout), 0.0);

        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);

        public LinearItemsLayout() : base(ItemsLayoutOrientation.Vertical)
        {
        }

        public LinearItemsLayout(ItemsLayoutOrientation orientation) : base(orientation)
        {
        }

        public double ItemSpacing
        {
            get => (double)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }
    }

    public class GridItemsLayout : ItemsLayout
    {
        public static readonly BindableProperty SpanProperty = BindableProperty.Create(nameof(Span), typeof(int), typeof(GridItemsLayout), 1);
        public static readonly BindableProperty HorizontalItemSpacingProperty = BindableProperty.Create(nameof(HorizontalItemSpacing), typeof(double), typeof(GridItemsLayout), 0.0);
        public static readonly BindableProperty VerticalItemSpacingProperty = BindableProperty.Create(nameof(VerticalItemSpacing), typeof(double), typeof(GridItemsLayout), 0.0);

        public GridItemsLayout() : base(ItemsLayoutOrientation.Vertical)
        {
        }

        public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation)
        {
        }

        public GridItemsLayout(int span, ItemsLayoutOrientation orientation) : base(orientation)
        {
            Span = span;
        }

        public int Span
        {
            get => (int)GetValue(SpanProperty);
            set => SetValue(SpanProperty, value);
        }

        public double HorizontalItemSpacing
        {
            get => (double)GetValue(HorizontalItemSpacingProperty);
            set => SetValue(HorizontalItemSpacingProperty, value);
        }

        public double VerticalItemSpacing
        {
            get => (double)GetValue(VerticalItemSpacingProperty);
            set => SetValue(VerticalItemSpacingProperty, value);
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Takes only the item, whereas the Xamarin.Forms ItemTappedEventArgs also carries the
        /// group.
        /// </summary>
        public ItemTappedEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }

    internal enum RealizedKind
    {
        Header,
        Item,
        GroupHeader,
        GroupFooter,
        Footer,
        Empty
    }

    public abstract class ItemsView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView),
            propertyChanged: (b, o, n) => ((ItemsView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(object), typeof(ItemsView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create(nameof(RemainingItemsThreshold), typeof(int), typeof(ItemsView), -1);
        public static readonly BindableProperty RemainingItemsThresholdReachedCommandProperty = BindableProperty.Create(nameof(RemainingItemsThresholdReachedCommand), typeof(ICommand), typeof(ItemsView));

        /// <summary>
        /// Every entry is built in one pass: header, items, group headers and footers, empty view
        /// and footer, each added as a logical child. Xamarin.Forms leaves item views to the
        /// platform renderer, which creates them as they scroll into view.
        /// </summary>
        private readonly List<(View View, RealizedKind Kind)> _realized = new List<(View, RealizedKind)>();
        private readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
        private bool _dirty = true;
        private int _version;
        internal int ThresholdFiredAt = -1;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object EmptyView
        {
            get => GetValue(EmptyViewProperty);
            set => SetValue(EmptyViewProperty, value);
        }

        public int RemainingItemsThreshold
        {
            get => (int)GetValue(RemainingItemsThresholdProperty);
            set => SetValue(RemainingItemsThresholdProperty, value);
        }

        public ICommand RemainingItemsThresholdReachedCommand
        {
            get => (ICommand)GetValue(RemainingItemsThresholdReachedCommandProperty);
            set => SetValue(RemainingItemsThresholdReachedCommandProperty, value);
        }

        /// <summary>
        /// Only the command runs, and CanExecute and Execute get null. Xamarin.Forms also raises
        /// the RemainingItemsThresholdReached event and passes the command-parameter property.
        /// </summary>
        internal void SendRemainingItemsThresholdReached()
        {
            var command = RemainingItemsThresholdReachedCommand;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        internal virtual bool Grouped => false;

        internal virtual object HeaderObject => null;

        internal virtual object FooterObject => null;

        internal virtual DataTemplate GroupHeaderTemplateValue => null;

        internal virtual DataTemplate GroupFooterTemplateValue => null;

        internal int ItemCount => _realized.Count(r => r.Kind == RealizedKind.Item);

        private void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            Invalidate();
        }

        internal void Invalidate()
        {
            _version++;
            _dirty = true;
            ThresholdFiredAt = -1;
        }

        private void Watch()
        {
            foreach (var watched in _watched)
            {
                watched.CollectionChanged -= OnCollectionChanged;
            }
            _watched.Clear();
            void Add(object source)
            {
                if (source is INotifyCollectionChanged changes)
                {
                    changes.CollectionChanged += OnCollectionChanged;
                    _watched.Add(changes);
                }
            }
            Add(ItemsSource);
            if (Grouped && ItemsSource != null)
            {
                foreach (var group in ItemsSource)
                {
                    Add(group);
                }
            }
        }

        // Items appended at the end become new views at once; any other change rebuilds all views on the next look.
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_dirty && !Grouped && sender == ItemsSource && e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null
                && e.NewStartingIndex == ItemCount && _realized.All(r => r.Kind != RealizedKind.Empty))
            {
                var at = _realized.FindIndex(r => r.Kind == RealizedKind.Footer);
                foreach (var item in e.NewItems)
                {
                    var view = DataTemplate.CreateItemView(ItemTemplate, item, this);
                    var entry = (view, RealizedKind.Item);
                    if (at < 0)
                    {
                        _realized.Add(entry);
                    }
                    else
                    {
                        _realized.Insert(at++, entry);
                    }
                    AddLogicalChild(view);
                }
                return;
            }
            Invalidate();
        }

        internal IReadOnlyList<(View View, RealizedKind Kind)> Realized
        {
            get
            {
                if (_dirty)
                {
                    Realize();
                }
                return _realized;
            }
        }

        internal override IEnumerable<Element> ShownChildren => Realized.Select(r => (Element)r.View).ToList();

        private static View MakeView(object content) => content as View ?? (content == null ? null : new Label { Text = content.ToString() });

        private void Realize()
        {
            var version = _version;
            foreach (var old in _realized)
            {
                RemoveLogicalChild(old.View);
            }
            _realized.Clear();
            Watch();
            void Add(View view, RealizedKind kind)
            {
                if (view != null)
                {
                    _realized.Add((view, kind));
                    AddLogicalChild(view);
                }
            }
            Add(MakeView(HeaderObject), RealizedKind.Header);
            var any = false;
            foreach (var item in ItemsSource ?? Enumerable.Empty<object>())
            {
                any = true;
                if (Grouped)
                {
                    Add(GroupHeaderTemplateValue == null ? null : DataTemplate.CreateItemView(GroupHeaderTemplateValue, item, this), RealizedKind.GroupHeader);
                    foreach (var child in item as IEnumerable ?? Enumerable.Empty<object>())
                    {
                        Add(DataTemplate.CreateItemView(ItemTemplate, child, this), RealizedKind.Item);
                    }
                    Add(GroupFooterTemplateValue == null ? null : DataTemplate.CreateItemView(GroupFooterTemplateValue, item, this), RealizedKind.GroupFooter);
                }
                else
                {
                    Add(DataTemplate.CreateItemView(ItemTemplate, item, this), RealizedKind.Item);
                }
            }
            if (!any)
            {
                Add(MakeView(EmptyView), RealizedKind.Empty);
            }
            Add(MakeView(FooterObject), RealizedKind.Footer);
            _dirty = version != _version;
        }
    }

    public class CollectionView : ItemsView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(CollectionView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(CollectionView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create(nameof(ItemsLayout), typeof(IItemsLayout), typeof(CollectionView), LinearItemsLayout.Vertical);
        public static readonly BindableProperty ItemSizingStrategyProperty = BindableProperty.Create(nameof(ItemSizingStrategy), typeof(ItemSizingStrategy), typeof(CollectionView), ItemSizingStrategy.MeasureAllItems);
        public static readonly BindableProperty IsGroupedProperty = BindableProperty.Create(nameof(IsGrouped), typeof(bool), typeof(CollectionView), false,
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(CollectionView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());
        public static readonly BindableProperty GroupFooterTemplateProperty = BindableProperty.Create(nameof(GroupFooterTemplate), typeof(DataTemplate), typeof(CollectionView),
            propertyChanged: (b, o, n) => ((ItemsView)b).Invalidate());

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public object Footer
        {
            get => GetValue(FooterProperty);
            set => SetValue(FooterProperty, value);
        }

        public IItemsLayout ItemsLayout
        {
            get => (IItemsLayout)GetValue(ItemsLayoutProperty);
            set => SetValue(ItemsLayoutProperty, value);
        }

        public ItemSizingStrategy ItemSizingStrategy
        {
            get => (ItemSizingStrategy)GetValue(ItemSizingStrategyProperty);
            set => SetValue(ItemSizingStrategyProperty, value);
        }

        public bool IsGrouped
        {
            get => (bool)GetValue(IsGroupedProperty);
            set => SetValue(IsGroupedProperty, value);
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        public DataTemplate GroupFooterTemplate
        {
            get => (DataTemplate)GetValue(GroupFooterTemplateProperty);
            set => SetValue(GroupFooterTemplateProperty, value);
        }

        internal override object HeaderObject => Header;

        internal override object FooterObject => Footer;

        internal override bool Grouped => IsGrouped;

        internal override DataTemplate GroupHeaderTemplateValue => GroupHeaderTemplate;

        internal override DataTemplate GroupFooterTemplateValue => GroupFooterTemplate;
    }

    // The IndicatorView it names shows one dot per item.
    public class CarouselView : ItemsView
    {
        public static readonly BindableProperty IndicatorViewProperty = BindableProperty.Create(nameof(IndicatorView), typeof(IndicatorView), typeof(CarouselView),
            propertyChanged: (b, o, n) => ((CarouselView)b).SyncIndicator());

        public CarouselView()
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ItemsSource))
                {
                    SyncIndicator();
                }
            };
        }

        public IndicatorView IndicatorView
        {
            get => (IndicatorView)GetValue(IndicatorViewProperty);
            set => SetValue(IndicatorViewProperty, value);
        }

        private void SyncIndicator()
        {
            if (IndicatorView != null)
            {
                // Count is taken only when the indicator or the ItemsSource property is set.
                // Adding to or removing from the same collection leaves it stale, whereas
                // Xamarin.Forms binds the indicator's ItemsSource and Position to the carousel.
                IndicatorView.Count = ItemsSource?.Cast<object>().Count() ?? 0;
            }
        }
    }

    public static class BindableLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IEnumerable), typeof(BindableLayout),
            propertyChanged: (b, o, n) => Refresh(b));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(BindableLayout),
            propertyChanged: (b, o, n) => Refresh(b));
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.CreateAttached("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(BindableLayout),
            propertyChanged: (b, o, n) => Refresh(b));
        private static readonly BindableProperty WatcherProperty = BindableProperty.CreateAttached("Watcher", typeof(Watcher), typeof(BindableLayout));

        public static IEnumerable GetItemsSource(BindableObject b) => (IEnumerable)b.GetValue(ItemsSourceProperty);

        public static DataTemplate GetItemTemplate(BindableObject b) => (DataTemplate)b.GetValue(ItemTemplateProperty);

        public static void SetItemTemplate(BindableObject b, DataTemplate value) => b.SetValue(ItemTemplateProperty, value);

        public static DataTemplateSelector GetItemTemplateSelector(BindableObject b) => (DataTemplateSelector)b.GetValue(ItemTemplateSelectorProperty);

        internal static bool IsItemsLayout(BindableObject b) => b.GetValue(WatcherProperty) != null && GetItemsSource(b) != null;

        private sealed class Watcher
        {
            public INotifyCollectionChanged Source;
            public NotifyCollectionChangedEventHandler Handler;
        }

        // Children are the item views: rebuilt when the source is replaced, patched on add/remove.
        private static void Refresh(BindableObject bindable)
        {
            if (!(bindable is Layout<View> layout))
            {
                return;
            }
            var watcher = (Watcher)bindable.GetValue(WatcherProperty);
            if (watcher == null)
            {
                watcher = new Watcher();
                watcher.Handler = (s, e) => OnChanged(layout, e);
                bindable.SetValue(WatcherProperty, watcher);
            }
            var source = GetItemsSource(bindable);
            if (watcher.Source != null)
            {
                watcher.Source.CollectionChanged -= watcher.Handler;
            }
            watcher.Source = source as INotifyCollectionChanged;
            if (watcher.Source != null)
            {
                watcher.Source.CollectionChanged += watcher.Handler;
            }
            Rebuild(layout);
        }

        private static DataTemplate Template(BindableObject b) => (DataTemplate)GetItemTemplateSelector(b) ?? GetItemTemplate(b);

        private static void Rebuild(Layout<View> layout)
        {
            layout.Children.Clear();
            var source = GetItemsSource(layout);
            if (source == null)
            {
                return;
            }
            foreach (var item in source)
            {
                layout.Children.Add(DataTemplate.CreateItemView(Template(layout), item, layout));
            }
        }

        private static void OnChanged(Layout<View> layout, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewStartingIndex >= 0 && e.NewStartingIndex <= layout.Children.Count)
            {
                var at = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                {
                    layout.Children.Insert(at++, DataTemplate.CreateItemView(Template(layout), item, layout));
                }
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldStartingIndex >= 0
                && e.OldStartingIndex + e.OldItems.Count <= layout.Children.Count)
            {
                for (var i = 0; i < e.OldItems.Count; i++)
                {
                    layout.Children.RemoveAt(e.OldStartingIndex);
                }
                return;
            }
            // Replace, Move, Reset and out-of-range indexes rebuild every child, so all child
            // views are recreated even for a one-item change. Xamarin.Forms applies Replace and
            // Move as removes and inserts.
            Rebuild(layout);
        }
    }
}
