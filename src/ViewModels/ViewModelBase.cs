/*
 * Shared base for the app's Prism view models. It keeps the navigation and dialog services, a
 * ResourceManager over the AppResources strings, a bindable IsLoading flag and a FlowDirection
 * derived from the saved language. The constructor wires the language, home and back commands,
 * sets the flow direction and subscribes to the static Connectivity.ConnectivityChanged event,
 * which Destroy removes; until then each instance navigates on network changes. Changing the
 * language saves it, applies the platform locale and rebuilds the root page.
 */
using MelviRia.DependencyServices;
using MelviRia.DTOs;
using MelviRia.Helpers;
using MelviRia.Views;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MelviRia.ViewModels
{
    public class ViewModelBase : BindableBase, INavigationAware, INavigatedAware, INavigatingAware, IDestructible
    {
        private string _title;
        private bool _isLoading;
        private FlowDirection _appFlowDirection;
        /// <summary>
        /// Captured when the instance is created and updated on each connectivity event. The
        /// handler compares against it to tell a regained connection from an unchanged one.
        /// </summary>
        private NetworkAccess _networkAccess = Connectivity.NetworkAccess;

        protected INavigationService NavigationService { get; private set; }
        protected IPageDialogService PageDialogService { get; private set; }
        public ResourceManager CurrentResourceManager { get; private set; }

        public System.Windows.Input.ICommand ChangeLanguageCommand { get; set; }
        public System.Windows.Input.ICommand GoToHomePageCommand { get; set; }
        public System.Windows.Input.ICommand GoBackCommand { get; set; }
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        public FlowDirection AppFlowDirection
        {
            get { return _appFlowDirection; }
            set { SetProperty(ref _appFlowDirection, value); }
        }

        public string AppCurrentLanguage => Settings.CurrentLanguage;
        public string CurrentUserMail => Settings.Mail;
        public string CurrentUserName => Settings.Name;

        /// <summary>
        /// Static, so a single coupon is shared by every view model instance rather than held per
        /// page.
        /// </summary>
        public static CouponDTO CurrentCoupon { get; set; }

        public ViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            NavigationService = navigationService;
            PageDialogService = pageDialogService;
            // Each instance builds its own manager over AppResources in the assembly that defines
            // TranslateExtension. Subclasses look strings up through it with a culture made from
            // AppCurrentLanguage.
            CurrentResourceManager = new ResourceManager("MelviRia.Resources.AppResources", typeof(TranslateExtension).GetTypeInfo().Assembly);

            ChangeLanguageCommand = new DelegateCommand<string>(str => { ChangeLanguage(str); });
            GoToHomePageCommand = new DelegateCommand(async () => { await GoToHomePage(); });
            GoBackCommand = new DelegateCommand(async () => { await GoBack(); });

            // Sets AppFlowDirection from the saved language before any page binds to it.
            SetFlowDirection(Settings.CurrentLanguage);

            // Static event: the handler keeps this instance referenced and reacting until Destroy
            // removes it.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private async Task GoToHomePage()
        {
            await NavigationService.NavigateAsync("NavigationPage/MainPage");
        }
        private async Task GoBack()
        {
            await NavigationService.GoBackAsync();
        }
        /// <summary>
        /// async void because it is an event handler, so exceptions here are not caught. Losing
        /// internet opens NoInternetPage modally, and regaining it after it was lost goes back one
        /// page, whatever is on top; a change that keeps internet access moves nothing. Every live
        /// view model reacts, so several instances each navigate.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Read before the field is overwritten, since reading after would always see the new
            // value. Trace: Internet then Local opens NoInternetPage; a following Internet finds
            // hadInternet false and goes back; a repeated Internet event does nothing.
            var hadInternet = _networkAccess == NetworkAccess.Internet;
            _networkAccess = e.NetworkAccess;
            if (e.NetworkAccess != NetworkAccess.Internet)
                await NavigationService.NavigateAsync("NoInternetPage", null, useModalNavigation: true);
            else if (!hadInternet)
                await NavigationService.GoBackAsync();
        }

        /// <summary>
        /// Accepts only the upper-case codes EN, FR and AR. Each one stores the lower-case code,
        /// sets the locale through ILocalize and on iOS sets the layout direction. Null or any
        /// other code leaves the language unchanged but still reapplies the flow direction and
        /// rebuilds the root page.
        /// </summary>
        private void ChangeLanguage(string lang)
        {
            try
            {
                if (lang != null)
                {
                    switch (lang)
                    {
                        case ("EN"):
                            Settings.CurrentLanguage = "en";
                            DependencyService.Get<ILocalize>().SetLocale(Settings.CurrentLanguage);
                            if (Device.RuntimePlatform == Device.iOS) DependencyService.Get<IIOSFlowDirection>().SetLayoutLTR();
                            break;
                        case ("FR"):
                            Settings.CurrentLanguage = "fr";
                            DependencyService.Get<ILocalize>().SetLocale(Settings.CurrentLanguage);
                            if (Device.RuntimePlatform == Device.iOS) DependencyService.Get<IIOSFlowDirection>().SetLayoutLTR();
                            break;
                        case ("AR"):
                            Settings.CurrentLanguage = "ar";
                            DependencyService.Get<ILocalize>().SetLocale(Settings.CurrentLanguage);
                            if (Device.RuntimePlatform == Device.iOS) DependencyService.Get<IIOSFlowDirection>().SetLayoutRTL();
                            break;
                    }

                }
                SetFlowDirection(Settings.CurrentLanguage);
                // Replacing MainPage outside Prism navigation rebuilds the pages with the new
                // resources and drops the current navigation stack.
                Application.Current.MainPage = new MasterPage();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

        }

        /// <summary>
        /// Matching is case-sensitive: only "ar" gives RightToLeft, so "AR" or any other non-empty
        /// value gives LeftToRight. Null or empty keeps the previous value.
        /// </summary>
        public void SetFlowDirection(string currentLanguage)
        {
            try
            {
                if (!string.IsNullOrEmpty(currentLanguage))
                {
                    switch (currentLanguage)
                    {
                        case ("en"):
                            this.AppFlowDirection = FlowDirection.LeftToRight;
                            break;
                        case ("fr"):
                            this.AppFlowDirection = FlowDirection.LeftToRight;
                            break;
                        case ("ar"):
                            this.AppFlowDirection = FlowDirection.RightToLeft;
                            break;
                        default:
                            this.AppFlowDirection = FlowDirection.LeftToRight;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters) { }

        public virtual void OnNavigatedTo(INavigationParameters parameters) { }

        public virtual void OnNavigatingTo(INavigationParameters parameters) { }

        /// <summary>
        /// Prism calls this when the page is destroyed. An override must call the base method so
        /// the connectivity handler is removed.
        /// </summary>
        public virtual void Destroy()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }


    }
}
