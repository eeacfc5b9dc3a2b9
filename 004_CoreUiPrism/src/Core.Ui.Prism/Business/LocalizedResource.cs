/*
 * Looks up UI strings and formats numbers in the user's chosen language, which is kept in app
 * preferences. The culture is read from preferences on first use and cached; SetCulture updates
 * both the stored preference and the cache. Missing resource keys fall back to a readable form of
 * the key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Core.Domain;
using Core.Domain.Constants;
using Core.Ui.Prism.MarkupExtensions;
using Humanizer;
using Xamarin.Essentials;

namespace Core.Ui.Prism.Business
{
    public class LocalizedResource : ILocalizedResource
    {
        const string ResourceId = "Core.Ui.Prism.AppResources";

        readonly ICollection<(string, string)> _available = new List<(string, string)>()
        {
            ("en-US", "English"),
            ("bn-BD", "বাংলা"),
        };

        /// <summary>
        /// Built on first lookup, reading resources from the assembly that holds
        /// StringResourceExtension.
        /// </summary>
        readonly Lazy<ResourceManager> _resMgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId,
            typeof(StringResourceExtension).GetTypeInfo().Assembly));

        private CultureInfo _currentCi;

        public ICollection<(string, string)> GetAvailableCultures()
        {
            return _available;
        }

        public (string, string) GetCurrentCulture()
        {
            var ci = Preferences.Get(AppConstants.LanguagePrefKey, "en-US");
            // First throws if the stored code is not one of the listed entries.
            return _available.First(x => x.Item1 == ci);
        }

        public void SetCulture(string ci)
        {
            Preferences.Set(AppConstants.LanguagePrefKey, ci);
            _currentCi = CultureInfo.CreateSpecificCulture(ci);
        }

        public string GetString(string key)
        {
            if (_currentCi == null)
            {
                _currentCi = CultureInfo.CreateSpecificCulture(GetCurrentCulture().Item1);
            }

            // When no resource matches, Humanize turns a key such as "SaveButton" into "Save
            // button".
            return _resMgr.Value.GetString(key, _currentCi) ?? key.Humanize();
        }

        public string GetNumber(int number)
        {
            if (_currentCi == null)
            {
                _currentCi = CultureInfo.CreateSpecificCulture(GetCurrentCulture().Item1);
            }

            // "D" writes plain digits with no group separators, so 1234 gives "1234".
            return number.ToString("D", _currentCi);
        }
    }
}
