// Stand-in for Xamarin.Forms: ResourceDictionary, Style, Setter, Trigger and DataTrigger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<ResourceDictionary> _merged = new List<ResourceDictionary>();

        internal event Action ValuesChanged;

        private void OnValuesChanged() => ValuesChanged?.Invoke();

        /// <summary>
        /// The indexer here can only be read. The Xamarin.Forms indexer also has a setter that adds
        /// or replaces an entry.
        /// </summary>
        public object this[string index] =>
            TryGetValue(index, out var value) ? value : throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");

        public void Add(string key, object value)
        {
            _values.Add(key, value);
            OnValuesChanged();
        }

        // Keyless style: an implicit style for its TargetType.
        public void Add(Style style)
        {
            Add(style.TargetType.FullName, style);
        }

        // Keyless nested dictionary: merged.
        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            _merged.Add(mergedResourceDictionary);
            mergedResourceDictionary.ValuesChanged += OnValuesChanged;
            OnValuesChanged();
        }

        public bool TryGetValue(string key, out object value)
        {
            if (_values.TryGetValue(key, out value))
            {
                return true;
            }
            for (var i = _merged.Count - 1; i >= 0; i--)
            {
                if (_merged[i].TryGetValue(key, out value))
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        // String values (from XAML) become the property's type when applied.
        internal object ValueFor(BindableProperty property)
        {
            return ValueConversion.TryConvert(Value, property, out var converted) ? converted : Value;
        }
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        private readonly Dictionary<BindableObject, List<BindableProperty>> _applied = new Dictionary<BindableObject, List<BindableProperty>>();

        public Style()
        {
        }

        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }

        public bool ApplyToDerivedTypes { get; set; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(BindableObject target)
        {
            var properties = Setters.Where(s => s.Property != null).ToList();
            foreach (var setter in properties)
            {
                target.SetStyleValue(setter.Property, setter.ValueFor(setter.Property), true);
            }
            _applied[target] = properties.Select(s => s.Property).ToList();
        }

        internal void Unapply(BindableObject target)
        {
            if (_applied.TryGetValue(target, out var properties))
            {
                _applied.Remove(target);
                foreach (var property in properties)
                {
                    target.SetStyleValue(property, null, false);
                }
            }
        }
    }

    [ContentProperty(nameof(Setters))]
    public abstract class TriggerBase : BindableObject
    {
        private readonly Dictionary<BindableObject, bool> _active = new Dictionary<BindableObject, bool>();

        internal TriggerBase(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }

        /// <summary>
        /// No EnterActions or ExitActions are kept here. The Xamarin.Forms TriggerBase runs those
        /// actions when the condition starts and stops holding.
        /// </summary>
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal abstract void AttachTo(BindableObject bindable);

        internal abstract void DetachFrom(BindableObject bindable);

        // Setters hold while the condition holds; leaving restores what was there.
        internal void SetActive(BindableObject target, bool active)
        {
            _active.TryGetValue(target, out var was);
            if (was == active)
            {
                return;
            }
            _active[target] = active;
            foreach (var setter in Setters.Where(s => s.Property != null))
            {
                if (active)
                {
                    target.AddTriggerValue(setter.Property, this, setter.ValueFor(setter.Property));
                }
                else
                {
                    target.RemoveTriggerValue(setter.Property, this);
                }
            }
        }

        internal static bool Matches(object actual, object expected)
        {
            if (Equals(actual, expected))
            {
                return true;
            }
            if (actual == null || expected == null)
            {
                return false;
            }
            return ValueConversion.TryConvert(expected, actual.GetType(), out var converted) && Equals(actual, converted);
        }
    }

    public sealed class Trigger : TriggerBase
    {
        private readonly Dictionary<BindableObject, System.ComponentModel.PropertyChangedEventHandler> _handlers =
            new Dictionary<BindableObject, System.ComponentModel.PropertyChangedEventHandler>();

        public Trigger() : base(null)
        {
        }

        public Trigger(Type targetType) : base(targetType)
        {
        }

        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        internal override void AttachTo(BindableObject bindable)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = (s, e) =>
            {
                if (Property != null && e.PropertyName == Property.PropertyName)
                {
                    Evaluate(bindable);
                }
            };
            _handlers[bindable] = handler;
            bindable.PropertyChanged += handler;
            Evaluate(bindable);
        }

        private void Evaluate(BindableObject bindable)
        {
            SetActive(bindable, Property != null && Matches(bindable.GetValue(Property), Value));
        }

        internal override void DetachFrom(BindableObject bindable)
        {
            if (_handlers.TryGetValue(bindable, out var handler))
            {
                bindable.PropertyChanged -= handler;
                _handlers.Remove(bindable);
            }
            SetActive(bindable, false);
        }
    }

    public sealed class DataTrigger : TriggerBase
    {
        private static int _count;
        private readonly Dictionary<BindableObject, BindableProperty> _watchers = new Dictionary<BindableObject, BindableProperty>();

        public DataTrigger() : base(null)
        {
        }

        public DataTrigger(Type targetType) : base(targetType)
        {
        }

        public BindingBase Binding { get; set; }

        public object Value { get; set; }

        // The binding runs on the target through a private attached property, so it follows context, path and x:Reference sources.
        internal override void AttachTo(BindableObject bindable)
        {
            var watcher = BindableProperty.CreateAttached("DataTrigger" + ++_count, typeof(object), typeof(DataTrigger),
                propertyChanged: (b, o, n) => SetActive(b, Matches(n, Value)));
            _watchers[bindable] = watcher;
            if (Binding != null)
            {
                bindable.SetBinding(watcher, Binding);
            }
            SetActive(bindable, Matches(bindable.GetValue(watcher), Value));
        }

        internal override void DetachFrom(BindableObject bindable)
        {
            if (_watchers.TryGetValue(bindable, out var watcher))
            {
                bindable.RemoveBinding(watcher);
                _watchers.Remove(bindable);
            }
            SetActive(bindable, false);
        }
    }
}
