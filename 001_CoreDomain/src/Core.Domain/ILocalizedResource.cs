/*
 * Contract for listing and switching UI cultures as (culture, cultureName) pairs, and for turning
 * keys and integers into localized strings.
 */
using System.Collections.Generic;

namespace Core.Domain
{
    public interface ILocalizedResource
    {
        ICollection<(string culture, string cultureName)> GetAvailableCultures();
        (string culture, string cultureName) GetCurrentCulture();
        void SetCulture(string ci);
        string GetString(string key);
        string GetNumber(int number);
    }
}
