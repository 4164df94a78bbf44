// Stand-in for Prism.Unity.Forms (not served by this registry): the application base that builds
// a Unity container, lets the application register its types and pages, then starts it.
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainer();
            // Only the dialog service is registered here, while Prism's application also registers
            // its navigation, event and other services in the container.
            container.RegisterInstance<IPageDialogService>(new PageDialogService());
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) =>
                container.Resolve(type, new DependencyOverride<INavigationService>(new PageNavigationService(view as Page))));
            var registry = new UnityContainerRegistry(container);
            initializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            NavigationService = new PageNavigationService(null);
            OnInitialized();
        }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        private class UnityContainerRegistry : IContainerRegistry
        {
            private readonly IUnityContainer _container;

            public UnityContainerRegistry(IUnityContainer container) => _container = container;

            public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
            {
                _container.RegisterType<TFrom, TTo>();
                return this;
            }
        }
    }
}
