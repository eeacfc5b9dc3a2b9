// Stand-in for Xamarin.Forms: BindableProperty, BindableObject and its layered value store (trigger > local > style > default).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public sealed class BindableProperty
    {
        private readonly object _defaultValue;

        /// <summary>
        /// In this stub a null propertyName is kept, and a null returnType fails with
        /// NullReferenceException at its first use; Xamarin.Forms throws ArgumentNullException for
        /// either.
        /// </summary>
        private BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            BindingPropertyChangedDelegate propertyChanged)
        {
            PropertyName = propertyName;
            ReturnType = returnType;
            DeclaringType = declaringType;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            PropertyChanged = propertyChanged;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue))
            {
                ValueConversion.TryConvert(defaultValue, returnType, out defaultValue);
            }
            _defaultValue = defaultValue;
        }

        public string PropertyName { get; }

        public Type ReturnType { get; }

        public Type DeclaringType { get; }

        public object DefaultValue => _defaultValue;

        public BindingMode DefaultBindingMode { get; }

        internal BindingPropertyChangedDelegate PropertyChanged { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate propertyChanged = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, propertyChanged);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate propertyChanged = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, propertyChanged);
        }

        public override string ToString() => DeclaringType.Name + "." + PropertyName;
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject),
            propertyChanged: (b, o, n) => b.BindingContextChangedCore());

        internal sealed class Slot
        {
            public object Local;
            public bool HasLocal;
            public object StyleValue;
            public bool HasStyle;
            public List<KeyValuePair<object, object>> Triggered;
            public BindingExpression Binding;
            public string DynamicKey;
        }

        private readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        internal Slot GetSlot(BindableProperty property, bool create)
        {
            if (!_slots.TryGetValue(property, out var slot) && create)
            {
                slot = new Slot();
                _slots[property] = slot;
            }
            return slot;
        }

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots => _slots.ToList();

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            var slot = GetSlot(property, false);
            if (slot != null)
            {
                if (slot.Triggered != null && slot.Triggered.Count > 0)
                {
                    return slot.Triggered[slot.Triggered.Count - 1].Value;
                }
                if (slot.HasLocal)
                {
                    return slot.Local;
                }
                if (slot.HasStyle)
                {
                    return slot.StyleValue;
                }
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            var slot = GetSlot(property, true);
            slot.DynamicKey = null;
            if (slot.Binding != null)
            {
                var mode = slot.Binding.Mode;
                if (mode == BindingMode.OneWay || mode == BindingMode.OneTime)
                {
                    slot.Binding.Detach();
                    slot.Binding = null;
                }
            }
            SetLocal(property, ConvertForSet(property, value), true);
        }

        // A value the control itself (focus, picker index) or a dynamic resource produces: keeps the bindings and the resource key, feeds two-way bindings.
        internal void SetValueFromRenderer(BindableProperty property, object value)
        {
            SetLocal(property, ConvertForSet(property, value), true);
        }

        internal void SetValueFromBinding(BindableProperty property, object value)
        {
            SetLocal(property, value, false);
        }

        private static object ConvertForSet(BindableProperty property, object value)
        {
            if (!ValueConversion.TryConvert(value, property, out var converted))
            {
                throw new ArgumentException($"Value {value} is not of type {property.ReturnType} for {property}");
            }
            return converted;
        }

        private void SetLocal(BindableProperty property, object value, bool pushToSource)
        {
            var old = GetValue(property);
            var slot = GetSlot(property, true);
            slot.Local = value;
            slot.HasLocal = true;
            if (pushToSource && slot.Binding != null)
            {
                slot.Binding.PushBack(GetValue(property));
            }
            Changed(property, old);
        }

        public void ClearValue(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot == null || !slot.HasLocal)
            {
                return;
            }
            var old = GetValue(property);
            slot.HasLocal = false;
            slot.Local = null;
            Changed(property, old);
        }

        internal void SetStyleValue(BindableProperty property, object value, bool has)
        {
            var old = GetValue(property);
            var slot = GetSlot(property, true);
            slot.StyleValue = has ? value : null;
            slot.HasStyle = has;
            Changed(property, old);
        }

        internal void AddTriggerValue(BindableProperty property, object owner, object value)
        {
            var old = GetValue(property);
            var slot = GetSlot(property, true);
            slot.Triggered ??= new List<KeyValuePair<object, object>>();
            slot.Triggered.RemoveAll(p => p.Key == owner);
            slot.Triggered.Add(new KeyValuePair<object, object>(owner, value));
            Changed(property, old);
        }

        internal void RemoveTriggerValue(BindableProperty property, object owner)
        {
            var slot = GetSlot(property, false);
            if (slot?.Triggered == null)
            {
                return;
            }
            var old = GetValue(property);
            slot.Triggered.RemoveAll(p => p.Key == owner);
            Changed(property, old);
        }

        private void Changed(BindableProperty property, object old)
        {
            var now = GetValue(property);
            if (Equals(old, now))
            {
                return;
            }
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, now);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
            {
                throw new ArgumentNullException(nameof(targetProperty));
            }
            var slot = GetSlot(targetProperty, true);
            slot.Binding?.Detach();
            slot.DynamicKey = null;
            // A null binding here just drops the current one, unlike Xamarin.Forms, where
            // SetBinding throws ArgumentNullException for a null binding.
            slot.Binding = binding == null ? null : new BindingExpression(this, targetProperty, binding);
            slot.Binding?.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot?.Binding != null)
            {
                slot.Binding.Detach();
                slot.Binding = null;
            }
        }

        // The context the element gets from its parent; a locally set context wins.
        internal object InheritedBindingContext => GetSlot(BindingContextProperty, false)?.StyleValue;

        internal void SetInheritedBindingContext(object value)
        {
            var slot = GetSlot(BindingContextProperty, true);
            if (slot.HasStyle && ReferenceEquals(slot.StyleValue, value))
            {
                return;
            }
            if (slot.Binding != null)
            {
                slot.StyleValue = value;
                slot.HasStyle = true;
                slot.Binding.Apply();
                return;
            }
            if (slot.HasLocal)
            {
                slot.StyleValue = value;
                slot.HasStyle = true;
                OnAncestorContextChanged();
                return;
            }
            SetStyleValue(BindingContextProperty, value, true);
        }

        // A context further up changed while this one is fixed: only relative-source bindings below can care.
        internal virtual void OnAncestorContextChanged()
        {
            ApplyBindings(true);
        }

        private void BindingContextChangedCore()
        {
            ApplyBindings(false);
            OnBindingContextChanged();
        }

        internal void ApplyBindings(bool relativeOnly)
        {
            foreach (var pair in Slots)
            {
                var expr = pair.Value.Binding;
                if (expr == null || pair.Key == BindingContextProperty)
                {
                    continue;
                }
                if (expr.IsRelative || (!relativeOnly && expr.UsesContext))
                {
                    expr.Apply();
                }
            }
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path)
        {
            self.SetBinding(targetProperty, new Binding(path));
        }
    }
}
