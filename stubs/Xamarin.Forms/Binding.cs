// Stand-in for Xamarin.Forms: Binding, RelativeBindingSource, IValueConverter and the binding engine that follows the source path.
using System;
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

    /// <summary>
    /// BindingBase in this stub has no FallbackValue or TargetNullValue, both of which
    /// Xamarin.Forms offers. When a path cannot be followed from a non-null source, Apply sets the
    /// property's default value instead.
    /// </summary>
    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }

        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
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

    /// <summary>
    /// Only the two ancestor modes exist in this stub; the Xamarin.Forms enum also has Self and
    /// TemplatedParent.
    /// </summary>
    public enum RelativeBindingSourceMode
    {
        FindAncestor,
        FindAncestorBindingContext
    }

    public sealed class RelativeBindingSource
    {
        /// <summary>
        /// No ancestor level is taken here, so the nearest matching ancestor is always used,
        /// whereas Xamarin.Forms accepts an ancestor level to skip earlier matches.
        /// </summary>
        public RelativeBindingSource(RelativeBindingSourceMode mode, Type ancestorType = null)
        {
            Mode = mode;
            AncestorType = ancestorType;
        }

        public RelativeBindingSourceMode Mode { get; }

        public Type AncestorType { get; }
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
            var type = relative.AncestorType;
            // As in Xamarin.Forms: an ancestor type that is not an Element means the ancestor's BindingContext.
            if (relative.Mode == RelativeBindingSourceMode.FindAncestor && type != null && typeof(Element).IsAssignableFrom(type))
            {
                for (var e = (_target as Element)?.Parent; e != null; e = e.Parent)
                {
                    if (type.IsInstanceOfType(e))
                    {
                        return e;
                    }
                }
            }
            else
            {
                for (var e = _target as Element; e != null; e = e.Parent)
                {
                    var context = e.BindingContext;
                    if (context != null && type != null && type.IsInstanceOfType(context))
                    {
                        return context;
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
            // Paths are split only on dots. An indexer step such as Items[0] is therefore looked
            // up as a plain property name and fails here, unlike Xamarin.Forms, which supports
            // indexers in binding paths.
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
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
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
                if (source == null)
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

        private static bool TryGetMember(object obj, string name, out object value)
        {
            var info = FindProperty(obj.GetType(), name);
            if (info == null || info.GetIndexParameters().Length > 0)
            {
                value = null;
                return false;
            }
            value = info.GetValue(obj);
            return true;
        }
    }
}
