/*
 * Signs a merchant in. LoginCommand runs Login, which checks for internet, validates the fields
 * and sends the trimmed credentials to MerchantLogin through a Refit client for IRegisterService.
 * On success it stores the login state and the serialized merchant in Settings, then opens
 * MasterPage. The coupon view models deserialize the merchant JSON stored here for names,
 * addresses and the MerchantID. The other two commands only navigate to the reset-password and
 * registration pages.
 */
using MelviRia.DTOs;
using MelviRia.Helpers;
using MelviRia.OnlineServices;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace MelviRia.ViewModels
{

    public class LogInPageViewModel : ViewModelBase
    {
        #region variables
        private string _mail;
        private string _pass;

        #endregion

        #region Commands
        public ICommand LoginCommand { get; set; }
        public ICommand GoToForgetPasswordCommand { get; set; }
        public ICommand GoToSignupPageCommand { get; set; }
        #endregion


        #region Property

        public string Mail
        {
            get
            {
                return _mail;
            }
            set
            {
                SetProperty(ref _mail, value);
            }
        }

        public string Pass
        {
            get
            {
                return _pass;
            }
            set
            {
                SetProperty(ref _pass, value);
            }
        }

        #endregion

        #region Constructors
        public LogInPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }
        #endregion

        #region Methods

        private void InitCommand()
        {
            LoginCommand = new DelegateCommand(async () =>
            {
                await Login();
            });
            GoToForgetPasswordCommand = new DelegateCommand(async () =>
            {
                await GoToForgetPassword();
            });
            GoToSignupPageCommand = new DelegateCommand(async () =>
            {
                await GoToSignupPage();
            });
        }

        private async Task Login()
        {
            try
            {
                IsLoading = true;
                // Connectivity is checked before validation, so an offline user is sent to
                // NoInternetPage even with empty fields.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("NoInternetPage");
                    return;
                }

                // Lengths are checked before trimming. A password of "  ab  " has length 6 and
                // passes, but "ab" is what gets sent.
                if (
                    string.IsNullOrEmpty(this.Mail)
                    || string.IsNullOrWhiteSpace(this.Mail)
                    || this.Mail?.Length < 4
                    || string.IsNullOrEmpty(this.Pass)
                    || string.IsNullOrWhiteSpace(this.Pass)
                    || this.Pass?.Length < 4
                    )
                {
                    IsLoading = false;
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("InvalidDataMSG", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                    return;
                }
                var apiService = RestService.For<IRegisterService>(ConstantValues.TeltenoServiceUrl);
                var result = await apiService.MerchantLogin(new LoginDTO
                {
                    Email = this.Mail.Trim(),
                    Password = this.Pass.Trim()
                });
                // Only result.Result is checked, with no error flag, so any non-null merchant
                // counts as a successful login.
                if (result != null && result.Result != null)
                {
                    // These values are stored before navigating, so the coupon view models, which
                    // deserialize SerializedMerchant on every read, find the merchant.
                    Settings.IsLoggedIn = true;
                    Settings.Mail = result.Result.ContactPersonMail;
                    Settings.Name = result.Result.Name;
                    Settings.SerializedMerchant = JsonConvert.SerializeObject(result.Result);
                    IsLoading = false;
                    await NavigationService.NavigateAsync("MasterPage");
                }
                else
                {
                    IsLoading = false;
                    // A missing merchant and a thrown exception both end on the same modal
                    // AuthenticationFailPage, so the user sees no difference between them.
                    await NavigationService.NavigateAsync("AuthenticationFailPage", useModalNavigation: true, animated: true);

                }

            }
            catch (Exception ex)
            {
                // Errors from the Refit call, such as a non-success HTTP status, land here. They
                // are reported to App Center Crashes before the failure page opens.
                IsLoading = false;
                Crashes.TrackError(ex);
                await NavigationService.NavigateAsync("AuthenticationFailPage", useModalNavigation: true, animated: true);


            }
        }


        private async Task GoToForgetPassword()
        {
            // This page is opened modally, unlike the registration page, which uses a plain
            // NavigateAsync call.
            await NavigationService.NavigateAsync("ResetPasswordPage", useModalNavigation: true, animated: true);
        }

        private async Task GoToSignupPage()
        {
            await NavigationService.NavigateAsync("RegistrationPage");
        }
        #endregion

    }
}
