// Stand-in for Xamarin.Forms: ImageSource (file name or address; no pixels are loaded).
using System;
using System.ComponentModel;
using System.Globalization;

namespace Xamarin.Forms
{
    [TypeConverter(typeof(ImageSourceConverter))]
    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };

        /// <summary>
        /// A relative URI gives null in this stub, whereas Xamarin.Forms throws ArgumentException.
        /// </summary>
        public static ImageSource FromUri(Uri uri) => uri.IsAbsoluteUri ? new UriImageSource { Uri = uri } : null;

        public static implicit operator ImageSource(string source)
        {
            if (source == null)
            {
                return null;
            }
            // Only http and https become a UriImageSource here; any other absolute URI is taken as
            // a file name, unlike Xamarin.Forms, which sends every non-file URI to FromUri.
            return Uri.TryCreate(source, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https")
                ? FromUri(uri)
                : FromFile(source);
        }
    }

    [TypeConverter(typeof(ImageSourceConverter))]
    public sealed class FileImageSource : ImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(FileImageSource));

        public string File
        {
            get => (string)GetValue(FileProperty);
            set => SetValue(FileProperty, value);
        }

        public override string ToString() => File;
    }

    public sealed class UriImageSource : ImageSource
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(Uri), typeof(UriImageSource));

        public Uri Uri
        {
            get => (Uri)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public override string ToString() => Uri?.ToString();
    }

    public sealed class ImageSourceConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value)?.Trim();
            return string.IsNullOrEmpty(text) ? null : (ImageSource)text;
        }
    }
}
