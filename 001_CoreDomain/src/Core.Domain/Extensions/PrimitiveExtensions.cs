/*
 * Extension helpers that read an enum member's Description label by reflection, relabel a DateTime
 * as UTC, and read an optional string property from a JSON element.
 */
using System;
using System.Reflection;
using System.Text.Json;
using Core.Domain.Attributes;

namespace Core.Domain.Extensions
{
    public static class PrimitiveExtensions
    {
        public static string GetDescription(this Enum value)
        {
            // A value with no named member, such as (AdSource)9, turns into "9" through ToString,
            // finds no field and returns an empty string.
            var fi = value.GetType().GetRuntimeField(value.ToString());

            if (fi == null)
            {
                return string.Empty;
            }

            var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Only Core.Domain's DescriptionAttribute counts: AdSource.Facebook gives "fb", and a
            // member without that attribute gives its own name.
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Only Kind changes and the ticks stay the same, so a local 10:00 becomes 10:00 UTC.
        /// </summary>
        public static DateTime AsUtc(this DateTime date) => DateTime.SpecifyKind(date, DateTimeKind.Utc);

        public static string GetString(this JsonElement jsonElem, string propName)
        {
            // A missing property gives null; a present property that is neither a string nor null
            // makes GetString throw.
            return jsonElem.TryGetProperty(propName, out var obj) ? obj.GetString() : null;
        }
    }
}
