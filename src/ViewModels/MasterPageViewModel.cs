using MelviRia.Helpers;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// Side menu. Home and the language labels come from ViewModelBase, Payment and the notices from
    /// the home page's view model; the other items open their page as the detail.
    /// </summary>
    public class MasterPageViewModel : MainPageViewModel
    {
        public ICommand GoToAccountPageCommand { get; set; }
        public ICommand GoToPrivacyPageCommand { get; set; }
        public ICommand GoToHistoryPageCommand { get; set; }
        public ICommand GoToFaqsPageCommand { get; set; }
        public ICommand GoToContactUsPageCommand { get; set; }
        public ICommand GoToAboutUsPageCommand { get; set; }
        public ICommand GoToLogoutPageCommand { get; set; }

        public MasterPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            GoToAccountPageCommand = new DelegateCommand(async () => await GoToAccountPage());
            GoToPrivacyPageCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("NavigationPage/PrivacyPolicyPage"));
            GoToContactUsPageCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("NavigationPage/ContactUsPage"));
            GoToAboutUsPageCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("NavigationPage/AboutUsPage"));
            // There is no page or data for history and FAQs yet: the notice of Media and Reports.
            GoToHistoryPageCommand = GoToMediaPageCommand;
            GoToFaqsPageCommand = GoToMediaPageCommand;
            GoToLogoutPageCommand = new DelegateCommand(async () => await Logout());
        }

        private async Task GoToAccountPage()
        {
            if (!Settings.IsLoggedIn)
            {
                await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);

                return;
            }

            await NavigationService.NavigateAsync("NavigationPage/ProfilePage");
        }

        /// <summary>
        /// Clears the stored login as a password change does, then asks for a new sign-in.
        /// </summary>
        private async Task Logout()
        {
            Settings.IsLoggedIn = false;
            Settings.Mail = String.Empty;
            Settings.Name = String.Empty;
            Settings.SerializedMerchant = String.Empty;

            await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true, true);
        }
    }
}
