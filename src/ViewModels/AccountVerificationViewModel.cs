/*
 * Shows a loading state for two seconds, then moves to the AccountVerificationSubmit page.
 * LoadingCommand is created in the constructor and runs Loading. If the wait or the navigation
 * throws, the error goes to App Center Crashes and IsLoading is cleared.
 */
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    public class AccountVerificationViewModel : ViewModelBase
    {
        #region Property

        public ICommand LoadingCommand { get; set; }

        #endregion

        #region Constructors

        public AccountVerificationViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }

        #endregion

        #region Methods

        private void InitCommand()
        {
            LoadingCommand = new DelegateCommand(async () =>
            {
                await Loading();
            });
        }

        private async Task Loading()
        {
            try
            {
                IsLoading = true;
                await Task.Delay(TimeSpan.FromSeconds(2));
                await NavigationService.NavigateAsync("AccountVerificationSubmit");
                // IsLoading is cleared only after NavigateAsync completes, so the loading state
                // stays on through the page change.
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
        }

        #endregion
    }

}
