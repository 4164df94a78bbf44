/*
 * Gives the profile page two commands: one opens the password change page as a modal page, the
 * other shows a notice whose texts come from the resources in the app's current language.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// The signed-in merchant's name and mail (from ViewModelBase), with a way to change the
    /// password.
    /// </summary>
    public class ProfilePageViewModel : ViewModelBase
    {
        public ICommand GoToChangePasswordPageCommand { get; set; }
        public ICommand GoToHistoryPageCommand { get; set; }

        public ProfilePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            GoToChangePasswordPageCommand = new DelegateCommand(async () => await GoToChangePasswordPage());
            GoToHistoryPageCommand = new DelegateCommand(() => GoToHistoryPage());
        }

        private async Task GoToChangePasswordPage()
        {
            // With useModalNavigation true, the navigation service pushes onto the application's
            // modal stack even when the profile page sits inside a NavigationPage.
            await NavigationService.NavigateAsync("ResetPasswordPage", useModalNavigation: true, animated: true);
        }

        /// <summary>
        /// There is no history page yet: only the notice.
        /// </summary>
        private void GoToHistoryPage()
        {
            // The texts are looked up on each tap, so a language change shows in the next notice.
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)),
                CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }
    }
}
