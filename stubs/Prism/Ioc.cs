// Stand-in for Prism (Prism.Ioc, Prism): the container over Microsoft.Extensions.DependencyInjection, its registry extensions and ContainerProvider<T>.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);
    }

    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; internal set; }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance) =>
            registry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
            registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry Register<T>(this IContainerRegistry registry) =>
            registry.Register(typeof(T), typeof(T));

        public static void RegisterForNavigation<TView>(this IContainerRegistry registry) where TView : Page =>
            registry.Register(typeof(object), typeof(TView), typeof(TView).Name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry) where TView : Page
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterForNavigation<TView>();
        }

        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null)
            where TView : View where TViewModel : Prism.Services.Dialogs.IDialogAware
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
        }
    }

    // The container: registrations go into a ServiceCollection whose provider is built at the first resolve (all registrations come before it).
    public class ServiceCollectionContainer : IContainerRegistry, IContainerProvider
    {
        private readonly IServiceCollection _services = new ServiceCollection();
        private readonly Dictionary<(Type, string), Type> _named = new Dictionary<(Type, string), Type>();
        private readonly object _lock = new object();
        private IServiceProvider _provider;

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            return Add(ServiceDescriptor.Singleton(type, instance));
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            return Add(ServiceDescriptor.Singleton(from, sp => ActivatorUtilities.CreateInstance(sp, to)));
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            return Add(ServiceDescriptor.Transient(from, sp => ActivatorUtilities.CreateInstance(sp, to)));
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            lock (_lock)
            {
                _named[(from, name)] = to;
            }
            return this;
        }

        public object Resolve(Type type)
        {
            var provider = GetProvider();
            var instance = provider.GetService(type);
            if (instance != null)
            {
                return instance;
            }
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InvalidOperationException($"Cannot resolve {type.FullName}: it is not registered");
            }
            return ActivatorUtilities.CreateInstance(provider, type);
        }

        public object Resolve(Type type, string name)
        {
            Type implementation;
            lock (_lock)
            {
                if (!_named.TryGetValue((type, name), out implementation))
                {
                    throw new KeyNotFoundException($"Nothing is registered under the name '{name}'");
                }
            }
            return ActivatorUtilities.CreateInstance(GetProvider(), implementation);
        }

        private IContainerRegistry Add(ServiceDescriptor descriptor)
        {
            lock (_lock)
            {
                _services.Add(descriptor);
            }
            return this;
        }

        private IServiceProvider GetProvider()
        {
            lock (_lock)
            {
                // The provider is built once, so a registration added after the first resolve
                // stays in the collection but is never resolved; Prism's containers accept
                // registrations at any time.
                return _provider ??= _services.BuildServiceProvider();
            }
        }
    }

    // <prism:ContainerProvider x:TypeArguments="T" x:Key="..."/>: resolves T from the app's container.
    public class ContainerProvider<T> : IMarkupExtension<T>
    {
        public T ProvideValue(IServiceProvider serviceProvider)
        {
            var container = ContainerLocator.Container ?? throw new InvalidOperationException("No PrismApplication container yet");
            return container.Resolve<T>();
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
