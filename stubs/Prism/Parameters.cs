// Stand-in for Prism (Prism.Common, Prism.Navigation, Prism.Services.Dialogs, Prism.AppModel): navigation/dialog parameters and [AutoInitialize].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Prism.Common;

namespace Prism.Common
{
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        IEnumerable<string> Keys { get; }

        object this[string key] { get; }

        T GetValue<T>(string key);

        IEnumerable<T> GetValues<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    public abstract class ParametersBase : IParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        protected ParametersBase()
        {
        }

        // "a=1&b=two%20words&a=2": values URL-decoded, repeated keys kept.
        protected ParametersBase(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return;
            }
            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                var key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                var value = eq < 0 ? null : Uri.UnescapeDataString(pair.Substring(eq + 1));
                Add(key, value);
            }
        }

        public object this[string key] => _entries.FirstOrDefault(e => e.Key == key).Value;

        public IEnumerable<string> Keys => _entries.Select(e => e.Key).ToList();

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            foreach (var entry in _entries.Where(e => e.Key == key))
            {
                if (ParameterConverter.TryConvert(entry.Value, typeof(T), out var converted))
                {
                    return (T)converted;
                }
                throw new InvalidCastException($"Parameter '{key}' ({entry.Value?.GetType().Name}) cannot be read as {typeof(T).Name}");
            }
            return default;
        }

        public IEnumerable<T> GetValues<T>(string key)
        {
            return _entries.Where(e => e.Key == key)
                .Select(e => ParameterConverter.TryConvert(e.Value, typeof(T), out var converted) ? (T)converted : default)
                .ToList();
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries.Where(e => e.Key == key))
            {
                if (ParameterConverter.TryConvert(entry.Value, typeof(T), out var converted))
                {
                    value = (T)converted;
                    return true;
                }
            }
            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal static class ParameterConverter
    {
        public static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                result = type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
                return true;
            }
            if (type.IsInstanceOfType(value) || target.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            try
            {
                if (target.IsEnum)
                {
                    if (value is string text)
                    {
                        return Enum.TryParse(target, text, true, out result);
                    }
                    result = Enum.ToObject(target, value);
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    result = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
            }
            result = null;
            return false;
        }
    }
}

namespace Prism.Navigation
{
    public interface INavigationParameters : IParameters
    {
    }

    public class NavigationParameters : ParametersBase, INavigationParameters
    {
        public NavigationParameters()
        {
        }

        public NavigationParameters(string query)
            : base(query)
        {
        }
    }
}

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters : IParameters
    {
    }

    /// <summary>
    /// Only the empty constructor exists here; Prism's DialogParameters also accepts a query
    /// string.
    /// </summary>
    public class DialogParameters : ParametersBase, IDialogParameters
    {
    }
}

namespace Prism.AppModel
{
    public interface IAutoInitialize
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AutoInitializeAttribute : Attribute
    {
        public AutoInitializeAttribute(string name)
            : this(name, false)
        {
        }

        public AutoInitializeAttribute(string name, bool isRequired)
        {
            Name = name;
            IsRequired = isRequired;
        }

        public string Name { get; }

        public bool IsRequired { get; }
    }

    internal static class AutoInitializer
    {
        // Fills the writable public properties whose name (or [AutoInitialize] name) is a parameter key, case-insensitively.
        public static void Fill(object target, IParameters parameters)
        {
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                var attribute = property.GetCustomAttribute<AutoInitializeAttribute>();
                var name = attribute?.Name ?? property.Name;
                var key = parameters.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                if (key == null)
                {
                    if (attribute?.IsRequired == true)
                    {
                        throw new ArgumentNullException(name, $"{name} is a required parameter for {target.GetType().Name}");
                    }
                    continue;
                }
                if (!ParameterConverter.TryConvert(parameters[key], property.PropertyType, out var value))
                {
                    throw new InvalidCastException($"Parameter '{key}' cannot be converted to {property.PropertyType.Name}");
                }
                property.SetValue(target, value);
            }
        }
    }
}
