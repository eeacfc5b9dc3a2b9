/*
 * Defines the label attribute that PrimitiveExtensions.GetDescription reads from enum members,
 * allowed once per field.
 */
using System;

namespace Core.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
