/*
 * Sends the contact form. It first checks for internet access, then that neither the subject nor
 * the message is blank, then posts both with the mail stored in Settings through a Refit client.
 * IsLoading is raised for the whole call and put back to false on every exit before a page or
 * alert is shown. Success clears both fields. Any exception, including a null, error or false
 * answer, is reported to App Center, shown with its message and followed by the modal general
 * error page.
 */
using MelviRia.DTOs;
using MelviRia.Helpers;
using MelviRia.OnlineServices;
using Microsoft.AppCenter.Crashes;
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
    /// <summary>
    /// Sends the merchant's subject and message to the service.
    /// </summary>
    public class ContactUsPageViewModel : ViewModelBase
    {
        private string _subject;
        private string _message;

        /// <summary>
        /// SetProperty raises change notices, so clearing the field after a send also empties the
        /// bound entry.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { SetProperty(ref _subject, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public ICommand ContactUsCommand { get; set; }

        public ContactUsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            ContactUsCommand = new DelegateCommand(async () => await ContactUs());
        }

        private async Task ContactUs()
        {
            try
            {
                // Raised before the connectivity check so the busy state covers it; every return
                // and the catch lower it again.
                IsLoading = true;
                // Only full internet access counts: any other NetworkAccess value, such as
                // ConstrainedInternet or Local, opens NoInternetPage.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("NoInternetPage");
                    return;
                }

                // Whitespace-only text counts as blank, so a subject of " " is refused.
                if (string.IsNullOrWhiteSpace(Subject) || string.IsNullOrWhiteSpace(Message))
                {
                    IsLoading = false;
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("InvalidDataMSG", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                    return;
                }

                // A new client is built on each send. The mail comes from Settings rather than
                // from the form.
                var result = await RestService.For<IMerchantService>(ConstantValues.TeltenoServiceUrl).ContactUs(new ContactUsDTO
                {
                    Mail = Settings.Mail,
                    Subject = Subject,
                    Message = Message
                });
                // A null answer, an IsError flag and a false Result are all turned into one
                // exception, so they take the same path as a network failure in the catch below.
                if (result == null || result.IsError || !result.Result)
                    throw new Exception("Can't send the message!");

                IsLoading = false;
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("MessageSentTxt", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                Subject = string.Empty;
                Message = string.Empty;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                // Records the exception in App Center as a handled error.
                Crashes.TrackError(ex);
                // Shows the exception's own message; for a rejected answer that is the text thrown
                // above.
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), ex.Message, CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                // Opens GeneralErrorPage modally over the form. Its Retry goes back, and the
                // fields still hold what was typed.
                await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true);
            }
        }
    }
}
