// Stand-in for Prism (Prism.DryIoc): PrismApplication, which builds the container, registers Prism's services and starts the app.
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer platformInitializer = null)
        {
            // The container here is ServiceCollectionContainer; Prism.DryIoc's PrismApplication
            // builds a DryIoc container.
            var container = new ServiceCollectionContainer();
            ContainerLocator.Container = container;
            Container = container;
            NavigationService = new PageNavigationService(container, this);

            container.RegisterInstance(typeof(IContainerProvider), container);
            container.RegisterInstance(typeof(IContainerRegistry), container);
            container.RegisterInstance(typeof(INavigationService), NavigationService);
            container.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
            container.RegisterInstance(typeof(IPageDialogService), new PageDialogService());
            container.RegisterInstance(typeof(IDialogService), new DialogService(container));

            platformInitializer?.RegisterTypes(container);
            RegisterTypes(container);
            OnInitialized();
        }

        protected IContainerProvider Container { get; }

        protected INavigationService NavigationService { get; }

        protected virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        protected abstract void OnInitialized();
    }
}
