/*
 * Drives the code-submission step of account verification. SubmitCodeCommand shows the verified
 * indicator and the loading state, waits two seconds and hides both again. GoToLogInCommand
 * navigates to MasterPage. Both commands are created in the constructor and wrap async methods,
 * and each method catches its own exceptions, reports them to App Center Crashes and clears
 * IsLoading.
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
    public class AccountVerificationSubmitViewModel : ViewModelBase
    {
        #region Variables

        private bool _isVerifiedVisible;

        #endregion

        #region Property

        public bool IsVerifiedVisible
        {
            get
            {
                return _isVerifiedVisible;
            }
            set
            {
                SetProperty(ref _isVerifiedVisible, value);
            }
        }

        public ICommand SubmitCodeCommand { get; set; }
        public ICommand GoToLogInCommand { get; set; }

        #endregion

        #region Constructors

        public AccountVerificationSubmitViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }

        #endregion

        #region Methods

        private void InitCommand()
        {
            // DelegateCommand runs the async lambda without awaiting it, so an exception that
            // escaped SubmitCode would not reach any caller. That is why SubmitCode and GoToLogIn
            // catch everything themselves.
            SubmitCodeCommand = new DelegateCommand(async () =>
            {
                await SubmitCode();
            });

            GoToLogInCommand = new DelegateCommand(async () =>
            {
                await GoToLogIn();
            });
        }

        private async Task SubmitCode()
        {
            IsVerifiedVisible = true;
            try
            {
                IsLoading = true;

                // The two-second delay is the only work done. No code is sent anywhere before the
                // indicator is hidden.
                await Task.Delay(TimeSpan.FromSeconds(2));
                IsVerifiedVisible = false;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
        }

        private async Task GoToLogIn()
        {
            try
            {
                await NavigationService.NavigateAsync("MasterPage");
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
