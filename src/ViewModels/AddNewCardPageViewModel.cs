/*
 * Saves a new card to the device. SaveCard checks the form of the number, expiry and CVV, and on a
 * mismatch it shows an alert and stops. Otherwise it reads the saved card list from Settings,
 * appends a model holding only the card's last four digits, writes the list back as JSON and goes
 * back. PaymentMethodsPageViewModel rereads that list when its page is shown again.
 */
using MelviRia.Helpers;
using MelviRia.Models;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// Adds a card: only its masked number is kept, never the CVV.
    /// </summary>
    public class AddNewCardPageViewModel : ViewModelBase
    {
        /// <summary>
        /// These are plain auto-properties with no change notice: the page can write them through
        /// bindings, but a value set from code would not show.
        /// </summary>
        public string CardNumber { get; set; }

        public string ExpiryDate { get; set; }

        public string Cvv { get; set; }

        public ICommand SaveCardCommand { get; set; }
        public ICommand GoToScanCardCommand { get; set; }
        public ICommand GoToMainViewCommand { get; set; }

        public AddNewCardPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            SaveCardCommand = new DelegateCommand(async () => await SaveCard());
            GoToScanCardCommand = new DelegateCommand(() => GoToScanCard());
            // Reuses the base class's GoBackCommand, so this closes the page without saving.
            GoToMainViewCommand = GoBackCommand;
        }

        /// <summary>
        /// Null fields are turned into "" so they fail the checks instead of throwing. Only the
        /// form is checked: "07/25" passes, while "13/25" and "7/25" fail.
        /// </summary>
        private async Task SaveCard()
        {
            // 12 to 19 digits, an expiry as MM/YY and a CVV of 3 or 4 digits.
            if (!Regex.IsMatch(CardNumber ?? "", @"^\d{12,19}$")
                || !Regex.IsMatch(ExpiryDate ?? "", @"^(0[1-9]|1[0-2])/\d{2}$")
                || !Regex.IsMatch(Cvv ?? "", @"^\d{3,4}$"))
            {
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("InvalidDataMSG", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                return;
            }

            // Because the setting defaults to "[]", the first card starts from an empty list.
            var cards = JsonConvert.DeserializeObject<List<PaymentMethodModel>>(Settings.SerializedPaymentMethods);
            // The length check above guarantees at least 12 digits, so Substring never gets a
            // negative start. For example, 4111111111111111 is stored as "•••• 1111".
            cards.Add(new PaymentMethodModel
            {
                IconName = "paymenticon.png",
                DisplayedTitle = "•••• " + CardNumber.Substring(CardNumber.Length - 4)
            });
            // The full card number and the CVV are never written; only the icon and masked title
            // are.
            Settings.SerializedPaymentMethods = JsonConvert.SerializeObject(cards);

            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CardSavedTxt", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
            await NavigationService.GoBackAsync();
        }

        /// <summary>
        /// Scanning needs the camera, which the app has no part for: only the notice is shown.
        /// </summary>
        private void GoToScanCard()
        {
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }
    }
}
