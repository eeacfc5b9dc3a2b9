// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, which registers the exported renderers and runs one per element on screen.
using System;
using System.Collections.Generic;
using System.Linq;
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
        private static readonly HashSet<Element> Shown = new HashSet<Element>();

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

        // An element came on screen: it and the hidden elements under it (a device renders those too) get their renderers.
        private static void OnElementShown(Element element)
        {
            lock (Renderers)
            {
                Shown.Add(element);
                Attach(element);
                // its hidden siblings too: a list may have added them with it
                foreach (var child in ChildrenOf(element).Concat(element.Parent == null ? Array.Empty<Element>() : ChildrenOf(element.Parent)))
                {
                    if (child is VisualElement visual && !visual.IsVisible)
                        AttachAll(child);
                }
            }
        }

        // An element went: renderers no longer under anything shown are disposed.
        private static void OnElementHidden(Element element)
        {
            var gone = new List<IElementRenderer>();
            lock (Renderers)
            {
                Shown.Remove(element);
                foreach (var attached in new List<Element>(Renderers.Keys))
                {
                    if (!IsUnderShown(attached))
                    {
                        gone.Add(Renderers[attached]);
                        Renderers.Remove(attached);
                    }
                }
            }
            foreach (var renderer in gone)
                renderer.Dispose();
        }

        private static void AttachAll(Element element)
        {
            Attach(element);
            foreach (var child in ChildrenOf(element))
                AttachAll(child);
        }

        private static void Attach(Element element)
        {
            // An element whose type and base types have no exported renderer gets no renderer in
            // this stub, whereas Xamarin.Forms falls back to its built-in renderers, such as the
            // label renderer, for standard elements.
            var rendererType = RendererFor(element.GetType());
            if (rendererType == null || Renderers.ContainsKey(element))
                return;
            var renderer = (IElementRenderer)Activator.CreateInstance(rendererType, Context);
            Renderers[element] = renderer;
            renderer.SetElement(element);
        }

        private static bool IsUnderShown(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (Shown.Contains(e))
                    return true;
            }
            return false;
        }

        private static IEnumerable<Element> ChildrenOf(Element element)
        {
            switch (element)
            {
                case Layout<View> layout:
                    return layout.Children.ToList();
                case ContentView contentView when contentView.Content != null:
                    return new Element[] { contentView.Content };
                case ScrollView scrollView when scrollView.Content != null:
                    return new Element[] { scrollView.Content };
                default:
                    return Array.Empty<Element>();
            }
        }
    }
}
