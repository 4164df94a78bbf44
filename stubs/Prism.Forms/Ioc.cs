// Stand-in for Prism.Forms (not served by this registry): Prism (IPlatformInitializer) and
// Prism.Ioc, the registrations an application makes.
using System;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;
    }

    public static class IContainerRegistryExtensions
    {
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) where TView : Page
        {
            // The registry argument goes unused here: the page goes into a static name table,
            // while Prism registers it with the container.
            PageNavigationRegistry.Register(name ?? typeof(TView).Name, typeof(TView));
        }

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null) where TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(name);
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
        }
    }
}
