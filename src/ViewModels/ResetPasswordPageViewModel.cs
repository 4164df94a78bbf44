/*
 * Backs the password-change page: the user enters mail, current password and a new password, and
 * LoadingCommand runs the change. The flow checks connectivity, validates the three fields and
 * posts a ChangePasswordDTO through a Refit IRegisterService client. On a true Result it clears
 * the stored login in Settings and sends the user to LogInPage. A false or null result opens
 * AuthenticationFailPage modally, and any exception is tracked, its message shown and
 * GeneralErrorPage opened modally.
 */
using MelviRia.DTOs;
using MelviRia.Helpers;
using MelviRia.OnlineServices;
using MelviRia.Views;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using System;
using System.Threading.Tasks;

namespace MelviRia.ViewModels
{
    public class ResetPasswordPageViewModel : ViewModelBase
    {
        private string _mail;
        public string Mail
        {
            get { return _mail; }
            set { SetProperty(ref _mail, value); }
        }

        private string _pass;

        public string Pass
        {
            get { return _pass; }
            set { SetProperty(ref _pass, value); }
        }

        private string _newPass;

        public string NewPass
        {
            get { return _newPass; }
            set { SetProperty(ref _newPass, value); }
        }


        #region -- Public Commands --
        public System.Windows.Input.ICommand LoadingCommand { get; set; }
        public System.Windows.Input.ICommand GoToLogInCommand { get; set; }

        #endregion

        /// <summary>
        /// The base constructor runs first, then InitCommand wires both commands. Their async
        /// lambdas run as async void, so Loading catches its own errors while GoToLogIn does not.
        /// </summary>
        public ResetPasswordPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }

        private void InitCommand()
        {
            LoadingCommand = new DelegateCommand(async () => { await Loading(); });
            GoToLogInCommand = new DelegateCommand(async () => { await GoToLogIn(); });
        }

        /// <summary>
        /// Runs the whole password change. IsLoading is cleared on every exit path before any
        /// navigation or return.
        /// </summary>
        private async Task Loading()
        {
            try
            {
                
                IsLoading = true;
                if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("NoInternetPage");
                    return;
                }

                // Mail, Pass and NewPass each need at least 4 characters (NewPass once trimmed) and
                // may not be null or whitespace only.
                if (string.IsNullOrEmpty(Mail) || string.IsNullOrWhiteSpace(Mail) || Mail?.Length < 4||
                    string.IsNullOrEmpty(Pass) || string.IsNullOrWhiteSpace(Pass) || Pass?.Length < 4 ||
                    string.IsNullOrEmpty(NewPass) || string.IsNullOrWhiteSpace(NewPass) || NewPass?.Trim().Length < 4)
                {
                    // Example: NewPass " abc " is not whitespace only but trims to 3 characters,
                    // so this alert shows and no request is sent.
                    IsLoading = false;
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("InvalidDataMSG", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                    return;
                }

                // A new client is created on each attempt, against
                // ConstantValues.TeltenoServiceUrl.
                IRegisterService apiService = RestService.For<IRegisterService>(ConstantValues.TeltenoServiceUrl);
                // Only NewPass is trimmed, as its length check was; Mail and Pass go as typed.
                var result = await apiService.MerchantChangePassword(new ChangePasswordDTO
                {
                    Email = Mail,
                    OldPassword = Pass,
                    NewPassword = NewPass.Trim()
                });

                // Only Result is checked here, whereas the registration flow also checks IsError.
                // A null response counts as failure and goes to AuthenticationFailPage, not to the
                // catch.
                if (result != null && result.Result)
                {
                    // Clears the saved login flag, mail, name and serialized merchant, so no
                    // signed-in user remains when LogInPage opens.
                    Settings.IsLoggedIn = false;
                    Settings.Mail = String.Empty;
                    Settings.Name = String.Empty;
                    Settings.SerializedMerchant = String.Empty;

                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                            CurrentResourceManager.GetString("PassChangedSuccessTxt", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                            CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                    IsLoading = false;
                    await NavigationService.NavigateAsync("LogInPage");
                }
                else
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("AuthenticationFailPage", null, useModalNavigation: true);
                }
                    
            }
            catch (Exception ex)
            {
                IsLoading = false;

                Crashes.TrackError(ex);
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    ex.Message,
                    CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true);
            }
        }
        private async Task GoToLogIn()
        {
            // Opens LogInPage modally, unlike the non-modal LogInPage navigation after a
            // successful change.
            await NavigationService.NavigateAsync("LogInPage", null, useModalNavigation: true);
        }
    }
}
