// Stand-in for Xamarin.Forms: value types (Color, Thickness, LayoutOptions, GridLength, Rectangle, CornerRadius), enums and their XAML string converters.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    [TypeConverter(typeof(ColorTypeConverter))]
    public struct Color : IEquatable<Color>
    {
        public Color(double r, double g, double b, double a)
        {
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Clamp(a);
            IsDefault = false;
        }

        private Color(bool isDefault)
        {
            R = G = B = A = -1;
            IsDefault = isDefault;
        }

        public double R { get; }

        public double G { get; }

        public double B { get; }

        public double A { get; }

        public bool IsDefault { get; }

        private static double Clamp(double v) => Math.Min(1, Math.Max(0, v));

        public static Color Default { get; } = new Color(true);

        /// <summary>
        /// Xamarin.Forms gives Color.Default for hex text whose length after the '#' is not 3, 4, 6
        /// or 8. This stub instead parses whatever hex digits it gets, so a five-digit string still
        /// yields a color, and it throws FormatException on text that is not hex.
        /// </summary>
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        public static Color FromHex(string hex)
        {
            var h = hex.Trim().TrimStart('#');
            if (h.Length == 3 || h.Length == 4)
            {
                h = string.Concat(h.Select(c => new string(c, 2)));
            }
            var v = uint.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var a = h.Length == 8 ? (int)(v >> 24) : 255;
            return FromRgba((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF), a);
        }

        public string ToHex()
        {
            int C(double v) => (int)Math.Round(v * 255);
            return $"#{C(A):X2}{C(R):X2}{C(G):X2}{C(B):X2}";
        }

        /// <summary>
        /// Only the fifteen colors declared here can be found by name through ColorTypeConverter. A
        /// name such as "Blue", which Xamarin.Forms defines, throws FormatException in this stub.
        /// </summary>
        public static readonly Color Accent = FromHex("#FF4081");
        public static readonly Color AliceBlue = FromHex("#F0F8FF");
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color BlanchedAlmond = FromHex("#FFEBCD");
        public static readonly Color BurlyWood = FromHex("#DEB887");
        public static readonly Color DarkGray = FromHex("#A9A9A9");
        public static readonly Color DimGray = FromHex("#696969");
        public static readonly Color Gray = FromHex("#808080");
        public static readonly Color LightGray = FromHex("#D3D3D3");
        public static readonly Color NavajoWhite = FromHex("#FFDEAD");
        public static readonly Color OrangeRed = FromHex("#FF4500");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color WhiteSmoke = FromHex("#F5F5F5");

        public bool Equals(Color other) => R == other.R && G == other.G && B == other.B && A == other.A && IsDefault == other.IsDefault;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(R, G, B, A);

        public static bool operator ==(Color a, Color b) => a.Equals(b);

        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        public override string ToString() => IsDefault ? "Default" : ToHex();
    }

    public class ColorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // This stub accepts only "#" hex, "Default" or a bare field name. Xamarin.Forms also
            // accepts a "Color." prefix, as in "Color.Red", and rgb()/hsl() notation, and throws
            // InvalidOperationException rather than FormatException.
            var text = ((string)value).Trim();
            if (text.StartsWith("#"))
            {
                return Color.FromHex(text);
            }
            if (text.Equals("Default", StringComparison.OrdinalIgnoreCase))
            {
                return Color.Default;
            }
            var field = typeof(Color).GetField(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null && field.FieldType == typeof(Color))
            {
                return field.GetValue(null);
            }
            throw new FormatException($"Cannot convert \"{text}\" into Color");
        }
    }

    [TypeConverter(typeof(ThicknessTypeConverter))]
    public struct Thickness : IEquatable<Thickness>
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);

        public bool Equals(Thickness o) => Left == o.Left && Top == o.Top && Right == o.Right && Bottom == o.Bottom;

        public override bool Equals(object obj) => obj is Thickness other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
    }

    public class ThicknessTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var n = Numbers.Parse((string)value);
            switch (n.Length)
            {
                case 1: return new Thickness(n[0]);
                case 2: return new Thickness(n[0], n[1]);
                case 4: return new Thickness(n[0], n[1], n[2], n[3]);
                default: throw new FormatException($"Cannot convert \"{value}\" into Thickness");
            }
        }
    }

    internal static class Numbers
    {
        public static double[] Parse(string text) =>
            text.Split(',').Select(p => double.Parse(p.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill
    }

    [TypeConverter(typeof(LayoutOptionsConverter))]
    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }

        public bool Expands { get; set; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        /// <summary>
        /// There is no StartAndExpand field, unlike Xamarin.Forms, so LayoutOptionsConverter
        /// rejects "StartAndExpand" with a FormatException.
        /// </summary>
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public class LayoutOptionsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value).Trim();
            var field = typeof(LayoutOptions).GetField(text.StartsWith("LayoutOptions.") ? text.Substring(14) : text,
                BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field == null)
            {
                throw new FormatException($"Cannot convert \"{text}\" into LayoutOptions");
            }
            return field.GetValue(null);
        }
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    [TypeConverter(typeof(GridLengthTypeConverter))]
    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        /// <summary>
        /// No range check is made here, so a negative or NaN value is stored as given.
        /// Xamarin.Forms throws ArgumentException for such a value.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }

        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
    }

    public class GridLengthTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value).Trim();
            if (text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
            {
                return GridLength.Auto;
            }
            if (text.EndsWith("*"))
            {
                var factor = text.Length == 1 ? 1 : double.Parse(text.TrimEnd('*'), NumberStyles.Float, CultureInfo.InvariantCulture);
                return new GridLength(factor, GridUnitType.Star);
            }
            return new GridLength(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
        }
    }

    [TypeConverter(typeof(RectangleTypeConverter))]
    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Width},{Height}");
    }

    public class RectangleTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var n = Numbers.Parse((string)value);
            if (n.Length != 4)
            {
                throw new FormatException($"Cannot convert \"{value}\" into Rectangle");
            }
            return new Rectangle(n[0], n[1], n[2], n[3]);
        }
    }

    [TypeConverter(typeof(CornerRadiusTypeConverter))]
    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius)
        {
            Radius = uniformRadius;
        }

        public double Radius { get; }
    }

    public class CornerRadiusTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only the first number is kept. Xamarin.Forms CornerRadius holds four corners, and
            // its converter reads one or four values, so "1,2,3,4" becomes a uniform radius of 1
            // in this stub.
            return new CornerRadius(Numbers.Parse((string)value)[0]);
        }
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
        Body,
        Header,
        Title,
        Subtitle,
        Caption
    }

    // FontSize attributes: a number or a NamedSize name.
    public class FontSizeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value).Trim();
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var size))
            {
                return size;
            }
            // The context argument is ignored, and a named size is always resolved for Label,
            // whatever element the attribute is set on.
            return Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), text, true), typeof(Label));
        }
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End
    }

    [Flags]
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
        CharacterWrap,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation
    }

    public enum TextType
    {
        Text,
        Html
    }

    public enum Aspect
    {
        AspectFit,
        AspectFill,
        Fill
    }

    [Flags]
    public enum AbsoluteLayoutFlags
    {
        None = 0,
        XProportional = 1,
        YProportional = 2,
        WidthProportional = 4,
        HeightProportional = 8,
        PositionProportional = 3,
        SizeProportional = 12,
        All = 15
    }

    public enum FlexDirection
    {
        Column,
        ColumnReverse,
        Row,
        RowReverse
    }

    public enum FlexJustify
    {
        Start,
        Center,
        End,
        SpaceBetween,
        SpaceAround,
        SpaceEvenly
    }

    public enum FlexAlignItems
    {
        Stretch,
        Center,
        Start,
        End
    }

    public enum FlexWrap
    {
        NoWrap,
        Wrap,
        Reverse
    }

    public enum ScrollOrientation
    {
        Vertical,
        Horizontal,
        Both,
        Neither
    }

    public enum ScrollBarVisibility
    {
        Default,
        Always,
        Never
    }

    public enum TableIntent
    {
        Menu,
        Settings,
        Form,
        Data
    }

    public enum TargetIdiom
    {
        Unsupported,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }

    public enum ItemsLayoutOrientation
    {
        Vertical,
        Horizontal
    }

    public enum ItemSizingStrategy
    {
        MeasureAllItems,
        MeasureFirstItem
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
