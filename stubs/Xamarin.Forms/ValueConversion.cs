// Stand-in for Xamarin.Forms: converting bound, styled and XAML values to a property's type (type converters, enums, implicit operators).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    /// <summary>
    /// Converts a bound or styled value to a property's type. A string first goes through the
    /// [TypeConverter] on the CLR property. The type-based overload then handles, in order: null
    /// (the default of a non-nullable value type), an instance of the type or its nullable base,
    /// formatting to string in the current culture, implicit operators (int, long and float widened
    /// to double), enum parsing, type-descriptor converters and Convert.ChangeType. Any exception
    /// in these steps gives false with a null result.
    /// </summary>
    internal static class ValueConversion
    {
        // Uses the [TypeConverter] of the CLR property (e.g. FontSize's named sizes) before the type's own.
        public static bool TryConvert(object value, BindableProperty property, out object result)
        {
            if (value is string text && property.ReturnType != typeof(string) && property.ReturnType != typeof(object))
            {
                var converter = PropertyConverter(property);
                if (converter != null)
                {
                    try
                    {
                        result = converter.ConvertFromInvariantString(text);
                        return true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return TryConvert(value, property.ReturnType, out result);
        }

        private static TypeConverter PropertyConverter(BindableProperty property)
        {
            var info = property.DeclaringType.GetProperty(property.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            var attribute = info?.GetCustomAttribute<TypeConverterAttribute>();
            var type = attribute == null ? null : Type.GetType(attribute.ConverterTypeName);
            return type == null ? null : (TypeConverter)Activator.CreateInstance(type);
        }

        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                if (type.IsValueType && underlying == null)
                {
                    result = Activator.CreateInstance(type);
                }
                return true;
            }
            if (type.IsInstanceOfType(value))
            {
                return true;
            }
            type = underlying ?? type;
            if (type.IsInstanceOfType(value))
            {
                return true;
            }
            try
            {
                if (type == typeof(string))
                {
                    result = value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
                    return true;
                }
                var op = FindImplicit(type, value.GetType());
                if (op != null)
                {
                    result = op.Invoke(null, new[] { value });
                    return true;
                }
                if (value is int || value is long || value is float)
                {
                    op = FindImplicit(type, typeof(double));
                    if (op != null)
                    {
                        result = op.Invoke(null, new object[] { System.Convert.ToDouble(value, CultureInfo.InvariantCulture) });
                        return true;
                    }
                }
                if (value is string text)
                {
                    if (type.IsEnum)
                    {
                        result = Enum.Parse(type, text.Trim(), true);
                        return true;
                    }
                    var converter = TypeDescriptor.GetConverter(type);
                    if (converter != null && converter.CanConvertFrom(typeof(string)))
                    {
                        result = converter.ConvertFromInvariantString(text.Trim());
                        return true;
                    }
                }
                if (type.IsEnum)
                {
                    result = Enum.ToObject(type, value);
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            result = null;
            return false;
        }

        private static MethodInfo FindImplicit(Type to, Type from)
        {
            bool Fits(MethodInfo m) => m.Name == "op_Implicit" && m.ReturnType == to && m.GetParameters()[0].ParameterType.IsAssignableFrom(from);
            return to.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(Fits)
                ?? from.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(Fits);
        }
    }
}
