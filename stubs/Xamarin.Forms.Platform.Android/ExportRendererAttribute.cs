// Stand-in for Xamarin.Forms.Platform.Android: ExportRendererAttribute, which registers a renderer for an element type.
using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Unlike Xamarin.Forms, this does not derive from HandlerAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }

        public Type Handler { get; }

        public Type Target { get; }
    }
}
