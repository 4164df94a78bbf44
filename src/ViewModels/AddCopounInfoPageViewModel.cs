/*
 * Supplies the merchant details and the next-step command for the coupon info page. Each merchant
 * property deserializes the MerchantDTO stored in Settings.SerializedMerchant on every read. Each
 * read therefore reflects whatever the login stored last, and it relies on a merchant having been
 * stored.
 */
using MelviRia.DTOs;
using MelviRia.Helpers;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    public class AddCopounInfoPageViewModel : ViewModelBase
    {
        #region Property

        public string MerchantName => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).Name;

        /// <summary>
        /// The address is filled from the merchant's Description, and the two properties below read
        /// PostalCode and ContactPersonRole.
        /// </summary>
        public string MerchantAddress => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).Description;

        public string MerchantCode => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).PostalCode;

        public string AboutMerchant => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).ContactPersonRole;

        public ICommand GoToAddCopounTermsPageCommand { get; set; }

        #endregion


        #region Constructors
        public AddCopounInfoPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommands();

        }

        #endregion



        #region Methods

        private void InitCommands()
        {
            GoToAddCopounTermsPageCommand = new DelegateCommand(async () => await GoToAddCopounTermsPage());
        }

        private async Task GoToAddCopounTermsPage()
        {
            // Navigates forward without saving anything. The coupon data stays in the shared
            // CurrentCoupon set by the previous form.
            await NavigationService.NavigateAsync("AddCopounTermsPage");
        }

        #endregion
    }
}
