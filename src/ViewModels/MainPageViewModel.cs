/*
 * Backs the home screen: each menu tile binds to one command, and each command runs an async
 * helper that opens a page or shows a notice. Four of the commands (offers, redeem, add coupon,
 * payment) first check Settings.IsLoggedIn and send a signed-out user to the login page instead.
 * Offers, redeem, add coupon and account verification open modally. Payment pushes
 * PaymentMethodsPage without the modal flag. Media, reports and customer feedback only show a
 * localized alert. The IsLoading busy flag from the base class is raised around a one-second delay
 * on the add-coupon and payment paths.
 */
using MelviRia.Helpers;
using MelviRia.Views;
using MelviRia.Views.Payment;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MelviRia.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        #region Commands Declarations

        public ICommand GoToOffersPageCommand { get; set; }

        public ICommand GoToAddCopounPageCommand { get; set; }

        public ICommand GoToMediaPageCommand { get; set; }

        public ICommand GoToPaymentPageCommand { get; set; }

        public ICommand GoToReportsPageCommand { get; set; }

        public ICommand GoToCustomerFBPageCommand { get; set; }

        public ICommand GoToRedeemPageCommand { get; set; }

        public ICommand GoToAccountVerificationPageCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// All commands are built here so that they exist before the view binds to them.
        /// </summary>
        public MainPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommands();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Each async lambda becomes an async void Action. Execute therefore returns as soon as the
        /// helper first awaits, and nothing here catches what a helper throws.
        /// </summary>
        private void InitCommands()
        {
            GoToOffersPageCommand = new DelegateCommand(async () =>
            {
                await GoToOffersPage();
            });

            GoToAddCopounPageCommand = new DelegateCommand(async () =>
            {
                await GoToAddCopounPage();
            });

            GoToMediaPageCommand = new DelegateCommand(async () =>
            {
                await GoToMediaPage();
            });

            GoToPaymentPageCommand = new DelegateCommand(async () =>
            {
                await GoToPaymentPage();
            });

            GoToReportsPageCommand = new DelegateCommand(async () =>
            {
                await GoToReportsPage();
            });

            GoToCustomerFBPageCommand = new DelegateCommand(async () =>
            {
                await GoToCustomerFBPage();
            });

            GoToRedeemPageCommand = new DelegateCommand(async () =>
            {
                await GoToRedeemPage();
            });

            GoToAccountVerificationPageCommand = new DelegateCommand(async () =>
            {
                // This is the only navigation command with no login check. The final true is the
                // animated argument of Prism's NavigateAsync.
                await NavigationService.NavigateAsync("AccountVerification", null, useModalNavigation: true, true);
            });
        }

        private async Task GoToOffersPage()
        {
            // The early return stops the target page from opening on top of the login page when
            // the user is signed out.
            if (!Settings.IsLoggedIn)
            {
                await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);

                return;
            }


            await NavigationService.NavigateAsync("OffersMainPage", null, useModalNavigation: true, true);
        }

        private async Task GoToRedeemPage()
        {
            if (!Settings.IsLoggedIn)
            {
                await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);

                return;
            }

            await NavigationService.NavigateAsync("RedeemPage", null, useModalNavigation: true, true);
        }

        private async Task GoToAddCopounPage()
        {
            if (!Settings.IsLoggedIn)
            {
                await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);

                return;
            }

            // The flag is set before the delay so the busy indicator shows for one second. It is
            // cleared only after the page has been pushed.
            IsLoading = true;

            await Task.Delay(TimeSpan.FromSeconds(1));

            await NavigationService.NavigateAsync("AddCopounPage", null, useModalNavigation: true, true);

            IsLoading = false;
        }

        private async Task GoToMediaPage()
        {
            // Shows a notice instead of navigating. Each string is looked up in the resource
            // manager with a CultureInfo built from AppCurrentLanguage, so the alert follows the
            // app's chosen language rather than the device's.
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }

        private async Task GoToPaymentPage()
        {
            // Unlike the other guarded helpers, the busy flag and the delay come before the login
            // check, so a signed-out user also waits one second.
            IsLoading = true;
            await Task.Delay(TimeSpan.FromSeconds(1));

            if (!Settings.IsLoggedIn)
            {
                // The flag is cleared before going to the login page, because the return below
                // skips the reset at the end.
                IsLoading = false;
                await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);

                return;
            }

            // No modal flag is passed, so the service's default navigation is used. nameof keeps
            // the page key tied to the class name.
            await NavigationService.NavigateAsync(nameof(PaymentMethodsPage));
            IsLoading=false;    
        }

        private async Task GoToReportsPage()
        {
            // Same localized notice as the media tile.
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }

        private async Task GoToCustomerFBPage()
        {
            // Same localized notice as the media tile.
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }

        #endregion
    }
}
