/*
 * XAML markup extension that turns its Source path, also settable as element content, into a file
 * ImageSource; no Source gives null.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.MarkupExtensions
{
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Source == null ? null : ImageSource.FromFile(Source);
        }
    }
}
