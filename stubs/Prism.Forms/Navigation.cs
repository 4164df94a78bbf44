// Stand-in for Prism.Forms (not served by this registry): Prism.Navigation, navigation by page
// name relative to the page whose view model holds the service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        T GetValue<T>(string key);
    }

    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
        public T GetValue<T>(string key) => TryGetValue(key, out object value) ? (T)value : default(T);
    }

    public interface INavigatedAware
    {
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task GoBackAsync();
    }

    public static class PageNavigationRegistry
    {
        private static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        public static void Register(string name, Type pageType) => Pages[name] = pageType;

        public static Page CreatePage(string name)
        {
            if (!Pages.TryGetValue(name, out Type pageType))
                throw new ArgumentException($"No page is registered for navigation as '{name}'.", nameof(name));
            return (Page)Activator.CreateInstance(pageType);
        }
    }

    /// <summary>
    /// The service of one page (or, with no page, of the application): a name may be a path such as
    /// "NavigationPage/MainPage".
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        private readonly Page _page;

        public PageNavigationService(Page page) => _page = page;

        private static INavigation AppNavigation => Application.Current.MainPage.Navigation;

        public async Task NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            var created = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(PageNavigationRegistry.CreatePage).ToList();
            foreach (var page in created)
                (page.BindingContext as INavigatingAware)?.OnNavigatingTo(parameters);
            Page target = created[0];
            foreach (var inner in created.Skip(1))
            {
                if (!(target is NavigationPage navigationPage))
                    throw new ArgumentException($"'{name}' puts a page inside a page that is no NavigationPage.", nameof(name));
                await navigationPage.PushAsync(inner, false);
                target = inner;
            }

            if (_page == null)
                Application.Current.MainPage = created[0];
            else if (useModalNavigation == true)
                await AppNavigation.PushModalAsync(created[0], animated);
            else if (_page is MasterDetailPage masterDetailPage)
            {
                masterDetailPage.Detail = created[0];
                masterDetailPage.IsPresented = false;
            }
            else if (_page.Parent is NavigationPage parentNavigation)
                await parentNavigation.PushAsync(created[0], animated);
            else
                await AppNavigation.PushModalAsync(created[0], animated);

            foreach (var page in created)
                (page.BindingContext as INavigatedAware)?.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Pops this page from its NavigationPage, or, when it is modal, closes it with the modal
        /// pages above it; the view model of each page closed is destroyed, and the view model of
        /// the page shown again is told so.
        /// </summary>
        public async Task GoBackAsync()
        {
            if (_page?.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1)
                Destroy(await navigationPage.PopAsync());
            else
            {
                var root = _page == null ? null : PageUtilities.GetRootPage(_page);
                while (root != null && AppNavigation.ModalStack.Contains(root))
                    Destroy(await AppNavigation.PopModalAsync());
            }
            (PageUtilities.GetCurrentPage(Application.Current.MainPage).BindingContext as INavigatedAware)?.OnNavigatedTo(new NavigationParameters());
        }

        private static void Destroy(Page page)
        {
            (PageUtilities.GetInnerPage(page).BindingContext as IDestructible)?.Destroy();
        }
    }
}

namespace Prism.Common
{
    public static class PageUtilities
    {
        /// <summary>The page the user sees: the top modal, else the main page, through its detail and navigation stack.</summary>
        public static Page GetCurrentPage(Page mainPage) => GetInnerPage(mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage);

        /// <summary>The page shown inside this one: its detail, through its navigation stack.</summary>
        public static Page GetInnerPage(Page page)
        {
            while (true)
            {
                if (page is MasterDetailPage masterDetailPage)
                    page = masterDetailPage.Detail;
                else if (page is NavigationPage navigationPage)
                    page = navigationPage.CurrentPage;
                else
                    return page;
            }
        }

        /// <summary>The page below the application that holds this one.</summary>
        public static Page GetRootPage(Page page)
        {
            while (page.Parent is Page parent)
                page = parent;
            return page;
        }
    }
}
