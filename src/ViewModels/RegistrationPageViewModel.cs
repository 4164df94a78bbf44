/*
 * Backs the registration page, where the user enters name, mail, a password and its confirmation,
 * and commands built in InitCommand run the actions. Registration checks connectivity, validates
 * the fields, posts a MerchantDTO through a Refit client and moves to LogInPage on success. Every
 * failure after validation goes to one catch, which tracks the error, shows its message and opens
 * GeneralErrorPage modally. The other commands navigate to login, the privacy policy page or
 * ResetPasswordPage, or show a resource-string alert. All of them use the navigation, dialog and
 * resource members inherited from ViewModelBase.
 */
using MelviRia.DTOs;
using MelviRia.Helpers;
using MelviRia.OnlineServices;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using Refit;
using Xamarin.Essentials;

namespace MelviRia.ViewModels
{
    public class RegistrationPageViewModel : ViewModelBase
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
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
        private string _cpass;

        public string CPass
        {
            get { return _cpass; }
            set { SetProperty(ref _cpass, value); }
        }


        #region -- Public Commands --

        public System.Windows.Input.ICommand LoadingCommand { get; set; }
        public System.Windows.Input.ICommand RegistrationCommand { get; set; }
        public System.Windows.Input.ICommand GoToLogInCommand { get; set; }
        public System.Windows.Input.ICommand GoToTermsAgreementCommand { get; set; }
        public System.Windows.Input.ICommand CompleteWithFacebookCommand { get; set; }
        public System.Windows.Input.ICommand CompleteWithGoogleCommand { get; set; }
        #endregion

        /// <summary>
        /// The base constructor runs first, so the connectivity subscription and resource manager
        /// exist before InitCommand wires the commands.
        /// </summary>
        public RegistrationPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }

        /// <summary>
        /// Each DelegateCommand wraps an async lambda that runs as async void, so an exception not
        /// caught inside the target method never returns to the command. Loading, Registration and
        /// GoToLogIn catch their own exceptions; GoToTermsAgreement does not.
        /// </summary>
        private void InitCommand()
        {
            LoadingCommand = new DelegateCommand(async () => { await Loading(); });
            RegistrationCommand = new DelegateCommand(async () => { await Registration(); });
            GoToLogInCommand = new DelegateCommand(async () => { await GoToLogIn(); });
            GoToTermsAgreementCommand = new DelegateCommand(async () => { await GoToTermsAgreement(); });
            CompleteWithFacebookCommand = new DelegateCommand(() => { CompleteWithFacebook(); });
            CompleteWithGoogleCommand = new DelegateCommand(() => { CompleteWithGoogle(); });
        }

        /// <summary>
        /// Shows the loading flag for one second and then always navigates to ResetPasswordPage.
        /// That navigation sits outside the try, so a failure there is not tracked.
        /// </summary>
        private async Task Loading()
        {
            try
            {
                IsLoading = true;
                await Task.Delay(TimeSpan.FromSeconds(1));
                IsLoading = false;

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
            await NavigationService.NavigateAsync("ResetPasswordPage");
        }

        private async Task Registration()
        {
            try
            {
                IsLoading = true;

                // Connectivity is checked before validation, so an offline user reaches
                // NoInternetPage without seeing the invalid-data alert.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("NoInternetPage");
                    return;
                }

                // Rejects Mail or Pass shorter than 4 characters, Name shorter than 3, any of them
                // empty or whitespace only, and a CPass that differs from Pass by ordinal
                // comparison. Example: Name "Al" fails with length 2. Lengths count untrimmed
                // characters, so "  ab" passes as 4.
                if (string.IsNullOrEmpty(Mail) || string.IsNullOrWhiteSpace(Mail) || Mail?.Length < 4||
                     string.IsNullOrEmpty(Pass) || string.IsNullOrWhiteSpace(Pass) || Pass?.Length < 4 ||
                     string.IsNullOrEmpty(Name) || string.IsNullOrWhiteSpace(Name) || Name?.Length < 3||
                     CPass != Pass)
                {
                    IsLoading = false;
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("InvalidDataMSG", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                    return;
                }

                // A new Refit client for IMerchantService is built on each attempt, against
                // ConstantValues.TeltenoServiceUrl.
                IMerchantService apiService = RestService.For<IMerchantService>(ConstantValues.TeltenoServiceUrl);

                // Only Name, Mail and Pass come from the form: Name also fills NameEn and NameFr,
                // Pass goes into HashedPassword as typed, and every other field is a fixed
                // literal.
                var item = await apiService.RegistNewMerchant(new MerchantDTO
                {
                    CategoryID = 1,
                    CommercialRegister = "CommercialRegister",
                    ContactPerson = "ContactPerson",
                    Name = Name,
                    ContactPersonMail = Mail,
                    HashedPassword = Pass,
                    ContactPersonPhone = "123456",
                    ContactPersonRole = "ContactPersonRole",
                    Description = "Description",
                    DescriptionEn = "DescriptionEn",
                    DescriptionFr = "DescriptionFr",
                    LogoURL = "LogoURL",
                    NameEn = Name,
                    NameFr = Name,
                    PostalCode = "PostalCode",
                    TaxCardNumber = "TaxCardNumber",
                    TaxRegisterationNumber = "TaxRegisterationNumber",
                    Website = "Website"
                });


                // Success needs a non-null response with IsError false and Result true. Anything
                // else throws, so a rejected registration shows "Can't Login!" through the catch
                // and ends on GeneralErrorPage.
                if (item != null && !item.IsError && item.Result)
                {
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                            CurrentResourceManager.GetString("UserAddedTxt", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                            CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                    await NavigationService.NavigateAsync("LogInPage");
                }
                else
                    throw new Exception("Can't Login!");
            }
            catch (Exception ex)
            {
                // Handles request errors, rejected responses and navigation failures alike: it
                // clears the flag, reports the error, shows its message and opens GeneralErrorPage
                // as a modal.
                IsLoading = false;

                Crashes.TrackError(ex);
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                     ex.Message,
                     CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
                await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true);
            }
        }

        /// <summary>
        /// Raises IsLoading while navigation runs. A navigation exception is tracked and clears the
        /// flag instead of escaping to the command.
        /// </summary>
        private async Task GoToLogIn()
        {
            try
            {
                IsLoading = true;
                await NavigationService.NavigateAsync("LogInPage");
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;

                Crashes.TrackError(ex);
            }
        }

        private async Task GoToTermsAgreement()
        {
            await NavigationService.NavigateAsync("PrivacyPolicyPage");
        }

        /// <summary>
        /// Shows the NewFeatureComming alert in the current language and attempts no sign-in;
        /// CompleteWithGoogle below does the same.
        /// </summary>
        private void CompleteWithFacebook()
        {
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("NewFeatureComming", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
        }

        private void CompleteWithGoogle()
        {
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("NewFeatureComming", new System.Globalization.CultureInfo(AppCurrentLanguage)),
                    CurrentResourceManager.GetString("CancelTitle", new System.Globalization.CultureInfo(AppCurrentLanguage)));
        }

    }
}
