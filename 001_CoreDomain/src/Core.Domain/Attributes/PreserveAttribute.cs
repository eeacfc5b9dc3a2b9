/*
 * Marker attribute usable once on a field, class or method, carrying two boolean flags set as
 * named arguments.
 */
using System;

namespace Core.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
