// Stand-in for Xamarin.Forms: Binding, RelativeBindingSource, IValueConverter and the binding engine that follows the source path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }

        public string StringFormat { get; set; }

        public object TargetNullValue { get; set; }

        public object FallbackValue { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }

        public object Source { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }
    }

    public enum RelativeBindingSourceMode
    {
        TemplatedParent,
        Self,
        FindAncestor,
        FindAncestorBindingContext
    }

    public sealed class RelativeBindingSource
    {
        public RelativeBindingSource()
        {
            Mode = RelativeBindingSourceMode.FindAncestor;
            AncestorLevel = 1;
        }

        public RelativeBindingSource(RelativeBindingSourceMode mode, Type ancestorType = null, int ancestorLevel = 1)
        {
            Mode = mode;
            AncestorType = ancestorType;
            AncestorLevel = ancestorLevel;
        }

        public RelativeBindingSourceMode Mode { get; set; }

        public Type AncestorType { get; set; }

        public int AncestorLevel { get; set; }

        public static RelativeBindingSource Self { get; } = new RelativeBindingSource(RelativeBindingSourceMode.Self);
    }

    // One binding applied to one target property: walks the path, listens to every step, writes back for two-way modes.
    internal sealed class BindingExpression
    {
        private static readonly Dictionary<(Type, string), PropertyInfo> Properties = new Dictionary<(Type, string), PropertyInfo>();

        private readonly BindableObject _target;
        private readonly BindableProperty _property;
        private readonly BindingBase _bindingBase;
        private readonly Binding _binding;
        private readonly List<(INotifyPropertyChanged, PropertyChangedEventHandler)> _listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private bool _applying;
        private bool _pushing;
        private bool _detached;

        public BindingExpression(BindableObject target, BindableProperty property, BindingBase binding)
        {
            _target = target;
            _property = property;
            _bindingBase = binding;
            _binding = binding as Binding;
        }

        public BindingMode Mode => _bindingBase.Mode == BindingMode.Default ? _property.DefaultBindingMode : _bindingBase.Mode;

        public bool IsRelative => _binding?.Source is RelativeBindingSource;

        public bool UsesContext => _binding != null && _binding.Source == null;

        public void Detach()
        {
            _detached = true;
            Unlisten();
        }

        private void Unlisten()
        {
            foreach (var (source, handler) in _listeners)
            {
                source.PropertyChanged -= handler;
            }
            _listeners.Clear();
        }

        private object ResolveSource(out bool found)
        {
            found = true;
            var source = _binding.Source;
            if (source is RelativeBindingSource relative)
            {
                return ResolveRelative(relative, out found);
            }
            if (source != null)
            {
                return source;
            }
            if (_property == BindableObject.BindingContextProperty)
            {
                return _target.InheritedBindingContext;
            }
            return _target.BindingContext;
        }

        private object ResolveRelative(RelativeBindingSource relative, out bool found)
        {
            found = true;
            var mode = relative.Mode;
            if (mode == RelativeBindingSourceMode.Self || mode == RelativeBindingSourceMode.TemplatedParent)
            {
                return _target;
            }
            var type = relative.AncestorType;
            if (mode == RelativeBindingSourceMode.FindAncestor && type != null && !typeof(Element).IsAssignableFrom(type))
            {
                mode = RelativeBindingSourceMode.FindAncestorBindingContext;
            }
            var level = Math.Max(1, relative.AncestorLevel);
            if (mode == RelativeBindingSourceMode.FindAncestor)
            {
                for (var e = (_target as Element)?.Parent; e != null; e = e.Parent)
                {
                    if (type != null && type.IsInstanceOfType(e) && --level == 0)
                    {
                        return e;
                    }
                }
            }
            else
            {
                object last = null;
                for (var e = _target as Element; e != null; e = e.Parent)
                {
                    var context = e.BindingContext;
                    if (context != null && type != null && type.IsInstanceOfType(context) && !ReferenceEquals(context, last))
                    {
                        last = context;
                        if (--level == 0)
                        {
                            return context;
                        }
                    }
                }
            }
            found = false;
            return null;
        }

        private static string[] Parts(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".")
            {
                return Array.Empty<string>();
            }
            return path.Trim().Split('.');
        }

        public void Apply()
        {
            if (_detached || _binding == null || _pushing)
            {
                return;
            }
            Unlisten();
            var mode = Mode;
            var source = ResolveSource(out var found);
            if (!found)
            {
                return;
            }
            if (mode == BindingMode.OneWayToSource)
            {
                PushBack(_target.GetValue(_property));
                return;
            }
            var parts = Parts(_binding.Path);
            var value = source;
            var ok = source != null || parts.Length == 0;
            for (var i = 0; i < parts.Length && ok; i++)
            {
                if (value == null)
                {
                    ok = false;
                    break;
                }
                if (mode != BindingMode.OneTime && value is INotifyPropertyChanged npc)
                {
                    var name = parts[i];
                    var bracket = name.IndexOf('[');
                    var listenName = bracket > 0 ? name.Substring(0, bracket) : name;
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == listenName || e.PropertyName == "Item[]")
                        {
                            Apply();
                        }
                    };
                    npc.PropertyChanged += handler;
                    _listeners.Add((npc, handler));
                }
                ok = TryGetMember(value, parts[i], out value);
            }
            if (!ok)
            {
                if (_bindingBase.FallbackValue != null)
                {
                    Set(_bindingBase.FallbackValue);
                }
                else if (source == null)
                {
                    _applying = true;
                    try
                    {
                        _target.ClearValue(_property);
                    }
                    finally
                    {
                        _applying = false;
                    }
                }
                else
                {
                    Set(_property.DefaultValue);
                }
                return;
            }
            if (_binding.Converter != null)
            {
                value = _binding.Converter.Convert(value, _property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (value == null && _bindingBase.TargetNullValue != null)
            {
                value = _bindingBase.TargetNullValue;
            }
            if (!string.IsNullOrEmpty(_bindingBase.StringFormat) && value != null)
            {
                value = string.Format(CultureInfo.CurrentUICulture, _bindingBase.StringFormat, value);
            }
            Set(value);
        }

        private void Set(object value)
        {
            if (!ValueConversion.TryConvert(value, _property, out var converted))
            {
                return;
            }
            _applying = true;
            try
            {
                _target.SetValueFromBinding(_property, converted);
            }
            finally
            {
                _applying = false;
            }
        }

        public void PushBack(object value)
        {
            var mode = Mode;
            if (_detached || _applying || _pushing || _binding == null || (mode != BindingMode.TwoWay && mode != BindingMode.OneWayToSource))
            {
                return;
            }
            var parts = Parts(_binding.Path);
            if (parts.Length == 0)
            {
                return;
            }
            var obj = ResolveSource(out var found);
            for (var i = 0; i < parts.Length - 1 && obj != null; i++)
            {
                if (!TryGetMember(obj, parts[i], out obj))
                {
                    return;
                }
            }
            var info = obj == null ? null : FindProperty(obj.GetType(), parts[parts.Length - 1]);
            if (!found || info == null || !info.CanWrite)
            {
                return;
            }
            if (_binding.Converter != null)
            {
                value = _binding.Converter.ConvertBack(value, info.PropertyType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (!ValueConversion.TryConvert(value, info.PropertyType, out var converted))
            {
                return;
            }
            _pushing = true;
            try
            {
                info.SetValue(obj, converted);
            }
            finally
            {
                _pushing = false;
            }
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            lock (Properties)
            {
                if (!Properties.TryGetValue((type, name), out var info))
                {
                    try
                    {
                        info = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    }
                    catch (AmbiguousMatchException)
                    {
                        for (var t = type; t != null && info == null; t = t.BaseType)
                        {
                            info = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                        }
                    }
                    Properties[(type, name)] = info;
                }
                return info;
            }
        }

        internal static bool TryGetMember(object obj, string part, out object value)
        {
            value = null;
            var bracket = part.IndexOf('[');
            string index = null;
            if (bracket >= 0)
            {
                index = part.Substring(bracket + 1).TrimEnd(']');
                part = part.Substring(0, bracket);
            }
            if (part.Length > 0)
            {
                var info = FindProperty(obj.GetType(), part);
                if (info == null || info.GetIndexParameters().Length > 0)
                {
                    return false;
                }
                obj = info.GetValue(obj);
            }
            if (index == null)
            {
                value = obj;
                return true;
            }
            if (obj is IList list && int.TryParse(index, out var i))
            {
                value = i >= 0 && i < list.Count ? list[i] : null;
                return i >= 0 && i < list.Count;
            }
            if (obj is IDictionary dictionary)
            {
                value = dictionary.Contains(index) ? dictionary[index] : null;
                return dictionary.Contains(index);
            }
            return false;
        }
    }
}
