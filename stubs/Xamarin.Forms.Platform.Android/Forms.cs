// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, which registers the exported renderers and runs one per shown element.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly Dictionary<Type, Type> RendererTypes = new Dictionary<Type, Type>();
        private static readonly Dictionary<Element, IElementRenderer> Renderers = new Dictionary<Element, IElementRenderer>();

        public static bool IsInitialized { get; private set; }

        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            IsInitialized = true;

            AppDomain.CurrentDomain.AssemblyLoad += (_, e) => Register(e.LoadedAssembly);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                Register(assembly);

            TextScreen.ElementShown += OnElementShown;
            TextScreen.ElementHidden += OnElementHidden;
            DeviceLog.Shown += TextScreen.Notice;
        }

        private static void Register(Assembly assembly)
        {
            lock (RendererTypes)
            {
                foreach (var export in assembly.GetCustomAttributes<ExportRendererAttribute>())
                    RendererTypes[export.Handler] = export.Target;
            }
        }

        private static Type RendererFor(Type elementType)
        {
            lock (RendererTypes)
            {
                for (var type = elementType; type != null; type = type.BaseType)
                {
                    if (RendererTypes.TryGetValue(type, out var renderer))
                        return renderer;
                }
            }
            return null;
        }

        // The element came on screen: its renderer is made with the activity and given the element.
        private static void OnElementShown(Element element)
        {
            var rendererType = RendererFor(element.GetType());
            if (rendererType == null)
                return;
            IElementRenderer renderer;
            lock (Renderers)
            {
                if (Renderers.ContainsKey(element))
                    return;
                renderer = (IElementRenderer)Activator.CreateInstance(rendererType, Context);
                Renderers[element] = renderer;
            }
            renderer.SetElement(element);
        }

        // The element went: its renderer is disposed.
        private static void OnElementHidden(Element element)
        {
            IElementRenderer renderer;
            lock (Renderers)
            {
                if (!Renderers.Remove(element, out renderer))
                    return;
            }
            renderer.Dispose();
        }
    }
}
