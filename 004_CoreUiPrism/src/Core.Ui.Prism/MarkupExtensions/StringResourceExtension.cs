/*
 * Supplies localized strings to XAML by key, looked up in the assembly's AppResources resources.
 * Every instance shares one resource manager and one static language setting, which together
 * choose the culture used for each lookup.
 */
using Core.Domain;
using Core.Ui.Prism;
using Core.Ui.Prism.Services;
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.MarkupExtensions
{
    [ContentProperty(nameof(Key))]
    public class StringResourceExtension : IMarkupExtension<string>
    {
        private readonly ILocalizedResource _res;
        private const string ResourceId = "Core.Ui.Prism.AppResources";
        
        public string Key { get; set; }

        string IMarkupExtension<string>.ProvideValue(IServiceProvider serviceProvider)
        {
            // The culture is built from Language on every lookup; a key missing from the resources
            // gives null.
            return ResMgr.Value.GetString(Key, CultureInfo.CreateSpecificCulture(Language));
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return ((IMarkupExtension<string>)this).ProvideValue(serviceProvider);
        }

        /// <summary>
        /// Static, so a change affects every lookup made after it, while strings already provided
        /// keep their text.
        /// </summary>
        public static string Language { get; set; } = "en-US";

        /// <summary>
        /// Lazy builds the resource manager once, on first use, and all instances share it.
        /// </summary>
        private static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(()=> new ResourceManager(ResourceId, typeof(StringResourceExtension).GetTypeInfo().Assembly));
    }
}
