// Stand-in for Xamarin.Forms: the element tree (Parent, BindingContext inheritance, resources, implicit styles, dynamic resources, names), effects and behaviors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    // A list that tells its owner about added and removed items.
    internal class ItemList<T> : ObservableCollection<T>
    {
        private readonly Action<T> _added;
        private readonly Action<T> _removed;

        public ItemList(Action<T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _added?.Invoke(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _removed?.Invoke(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _removed?.Invoke(old);
            _added?.Invoke(item);
        }

        protected override void ClearItems()
        {
            var old = this.ToList();
            base.ClearItems();
            foreach (var item in old)
            {
                _removed?.Invoke(item);
            }
        }
    }

    public abstract class Element : BindableObject
    {
        private Element _parent;
        private readonly List<Element> _children = new List<Element>();
        private Style _implicitStyle;
        private Style _appliedStyle;
        internal ResourceDictionary _resources;

        protected Element()
        {
            RefreshStyle();
        }

        public string StyleId { get; set; }

        /// <summary>
        /// A plain list here: adding an effect attaches nothing, while in Xamarin.Forms this
        /// collection attaches each added effect to the element and detaches removed ones.
        /// </summary>
        public IList<Effect> Effects { get; } = new List<Effect>();

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value)
                {
                    return;
                }
                _parent?._children.Remove(this);
                _parent = value;
                if (value != null && !value._children.Contains(this))
                {
                    value._children.Add(this);
                }
                SetInheritedBindingContext(value?.BindingContext);
                TreeChanged();
                OnPropertyChanged(nameof(Parent));
                OnParentSet();
            }
        }

        protected virtual void OnParentSet()
        {
        }

        // What the text screen walks: the children a person would see under this element.
        internal virtual IEnumerable<Element> ShownChildren => _children;

        internal void AddLogicalChild(Element child)
        {
            if (child != null)
            {
                child.Parent = this;
            }
        }

        internal void RemoveLogicalChild(Element child)
        {
            if (child != null && child._parent == this)
            {
                child.Parent = null;
            }
        }

        protected override void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var child in _children.ToList())
            {
                child.SetInheritedBindingContext(context);
            }
            base.OnBindingContextChanged();
        }

        internal override void OnAncestorContextChanged()
        {
            base.OnAncestorContextChanged();
            foreach (var child in _children.ToList())
            {
                child.OnAncestorContextChanged();
            }
        }

        // Ancestors or resources changed: re-resolve implicit style, dynamic resources and relative bindings below.
        internal void TreeChanged()
        {
            RefreshStyle();
            RefreshDynamicResources();
            ApplyBindings(true);
            foreach (var child in _children.ToList())
            {
                child.TreeChanged();
            }
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            var slot = GetSlot(property, true);
            slot.Binding?.Detach();
            slot.Binding = null;
            slot.DynamicKey = key;
            if (TryGetResource(key, out var value))
            {
                SetValueFromRenderer(property, value);
            }
        }

        private void RefreshDynamicResources()
        {
            foreach (var pair in Slots)
            {
                var key = pair.Value.DynamicKey;
                if (key != null && TryGetResource(key, out var value) && !Equals(GetValue(pair.Key), value))
                {
                    SetValueFromRenderer(pair.Key, value);
                    pair.Value.DynamicKey = key;
                }
            }
        }

        // Resource lookup from this element up to the Application, then the built-in Device.Styles.
        internal bool TryGetResource(string key, out object value)
        {
            Element last = null;
            for (var e = this; e != null; e = e.Parent)
            {
                if (e._resources != null && e._resources.TryGetValue(key, out value))
                {
                    return true;
                }
                last = e;
            }
            var app = Application.Current;
            if (app != null && last != app && app._resources != null && app._resources.TryGetValue(key, out value))
            {
                return true;
            }
            return Device.Styles.TryGet(key, out value);
        }

        // Resources of Application and VisualElement: made on first use; a change in them reaches the element's tree.
        internal ResourceDictionary OwnResources
        {
            get
            {
                if (_resources == null)
                {
                    _resources = new ResourceDictionary();
                    _resources.ValuesChanged += TreeChanged;
                }
                return _resources;
            }
            set
            {
                if (_resources != null)
                {
                    _resources.ValuesChanged -= TreeChanged;
                }
                _resources = value;
                if (value != null)
                {
                    value.ValuesChanged += TreeChanged;
                }
                TreeChanged();
            }
        }

        // Explicit Style wins over the implicit one keyed by the type name (base types only with ApplyToDerivedTypes).
        internal Style ExplicitStyle => this is VisualElement ? GetValue(VisualElement.StyleProperty) as Style : null;

        internal void RefreshStyle()
        {
            _implicitStyle = FindImplicitStyle();
            var style = ExplicitStyle ?? _implicitStyle;
            if (style == _appliedStyle)
            {
                return;
            }
            _appliedStyle?.Unapply(this);
            _appliedStyle = style;
            style?.Apply(this);
        }

        private Style FindImplicitStyle()
        {
            for (var type = GetType(); type != null && type != typeof(Element); type = type.BaseType)
            {
                if (TryGetResource(type.FullName, out var found) && found is Style style && style.TargetType != null && style.TargetType.IsInstanceOfType(this)
                    && (type == GetType() || style.ApplyToDerivedTypes))
                {
                    return style;
                }
            }
            return null;
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public VisualElement VisualElement { get; }

        public bool IsFocused { get; }
    }

    /// <summary>
    /// An empty effect: it has no Element, IsAttached or OnAttached/OnDetached, which
    /// Xamarin.Forms's Effect provides.
    /// </summary>
    public class Effect
    {
    }

    public class RoutingEffect : Effect
    {
        /// <summary>
        /// The effect id is ignored here; Xamarin.Forms's RoutingEffect uses it to resolve the
        /// platform effect it routes to.
        /// </summary>
        protected RoutingEffect(string effectId)
        {
        }
    }

    public abstract class Behavior : BindableObject
    {
        internal void AttachTo(BindableObject bindable) => OnAttachedTo(bindable);

        internal void DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        /// <summary>
        /// Behavior&lt;T&gt; here makes no type check before this cast, so a wrong bindable gives
        /// an InvalidCastException; Xamarin.Forms checks the type first and throws
        /// InvalidOperationException.
        /// </summary>
        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}
