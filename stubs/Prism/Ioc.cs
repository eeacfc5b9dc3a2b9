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

        bool IsRegistered(Type type);

        bool IsRegistered(Type type, string name);
    }

    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; internal set; }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance) =>
            registry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
            registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<T>(this IContainerRegistry registry) =>
            registry.Register(typeof(T), typeof(T));

        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));

        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page =>
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null)
            where TView : Page
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterForNavigation<TView>(name);
        }

        public static void RegisterDialog<TView>(this IContainerRegistry registry, string name = null) where TView : View =>
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);

        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null)
            where TView : View where TViewModel : Prism.Services.Dialogs.IDialogAware
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            registry.RegisterDialog<TView>(name);
        }
    }

    // The container: registrations go into a ServiceCollection whose provider is built at the first resolve
    // and rebuilt when registrations change; singletons live in their own cache so a rebuild keeps them.
    public class ServiceCollectionContainer : IContainerRegistry, IContainerProvider
    {
        private readonly IServiceCollection _services = new ServiceCollection();
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private readonly Dictionary<(Type, string), Type> _named = new Dictionary<(Type, string), Type>();
        private readonly object _lock = new object();
        private IServiceProvider _provider;

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            return Add(ServiceDescriptor.Singleton(type, instance));
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            lock (_lock)
            {
                _singletons.Remove(from);
            }
            return Add(ServiceDescriptor.Singleton(from, sp =>
            {
                lock (_lock)
                {
                    if (!_singletons.TryGetValue(from, out var instance))
                    {
                        instance = ActivatorUtilities.CreateInstance(sp, to);
                        _singletons[from] = instance;
                    }
                    return instance;
                }
            }));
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

        public bool IsRegistered(Type type)
        {
            lock (_lock)
            {
                foreach (var descriptor in _services)
                {
                    if (descriptor.ServiceType == type)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsRegistered(Type type, string name)
        {
            lock (_lock)
            {
                return _named.ContainsKey((type, name));
            }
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
                _provider = null;
            }
            return this;
        }

        private IServiceProvider GetProvider()
        {
            lock (_lock)
            {
                return _provider ??= _services.BuildServiceProvider();
            }
        }
    }

    // <prism:ContainerProvider x:TypeArguments="T" x:Key="..."/>: resolves T from the app's container.
    public class ContainerProvider<T> : IMarkupExtension<T>
    {
        public string Name { get; set; }

        public T ProvideValue(IServiceProvider serviceProvider)
        {
            var container = ContainerLocator.Container ?? throw new InvalidOperationException("No PrismApplication container yet");
            return string.IsNullOrEmpty(Name) ? container.Resolve<T>() : container.Resolve<T>(Name);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        public static implicit operator T(ContainerProvider<T> provider) => provider.ProvideValue(null);
    }
}
