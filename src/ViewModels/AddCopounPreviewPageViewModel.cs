/*
 * Shows the coupon held in the shared CurrentCoupon next to the stored merchant's details, and
 * sends it to the coupon service. SubmitCoupon checks connectivity and that a coupon exists, then
 * builds a fresh CouponDTO. It posts that DTO through a Refit client for ICouponService at
 * ConstantValues.TeltenoServiceUrl. On success it goes to MasterPage, otherwise to the modal
 * GeneralErrorPage. SaveCouponToDraftCommand only shows a message.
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
    public class AddCopounPreviewPageViewModel : ViewModelBase
    {
        #region Property

        public string MerchantName => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).Name;

        public string MerchantAddress => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).Description;

        public string MerchantPhone => JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).ContactPersonPhone;

        /// <summary>
        /// Both coupon properties fall back to an empty string when the field is null.
        /// </summary>
        public string CurrentCouponTitle => CurrentCoupon.Title ?? "";

        public string CurrentCouponDescription => CurrentCoupon.Description ?? "";

        public ICommand SubmitCouponCommand { get; set; }
        public ICommand SaveCouponToDraftCommand { get; set; }

        #endregion


        #region Constructors
        public AddCopounPreviewPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommand();
        }
        #endregion


        #region Methods

        private void InitCommand()
        {
            SubmitCouponCommand = new DelegateCommand(async () => await SubmitCoupon());
            SaveCouponToDraftCommand = new DelegateCommand(() => SaveCouponToDraft());

        }

        private async Task SubmitCoupon()
        {
            try
            {
                IsLoading = true;
                // Connectivity is checked before any request is built, so an offline device goes
                // to NoInternetPage without reading CurrentCoupon.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("NoInternetPage");
                    return;
                }

                if (CurrentCoupon == null)
                {
                    IsLoading = false;
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("InvalidDataMSG", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                    return;
                }
                // A new Refit client is created on each submit.
                var apiService = RestService.For<ICouponService>(ConstantValues.TeltenoServiceUrl);
                // A new DTO is sent rather than CurrentCoupon itself. It adds IsDeleted 0, the
                // fixed TitleEn and TitleFr strings, CreatedDate from the local clock, and
                // MerchantID from the merchant stored at login.
                CouponDTO couponDTO = new CouponDTO
                {
                    Description = CurrentCoupon.Description,
                    IsDeleted = 0,
                    Title = CurrentCoupon.Title,
                    TitleEn = "TitleEn",
                    TitleFr = "TitleFr",
                    ValidFrom = CurrentCoupon.ValidFrom,
                    ValidTo = CurrentCoupon.ValidTo,
                    Quantity = CurrentCoupon.Quantity,
                    Category = CurrentCoupon.Category,
                    DiscountPercentage = CurrentCoupon.DiscountPercentage,
                    CreatedDate = DateTime.Now,
                    MerchantID = JsonConvert.DeserializeObject<MerchantDTO>(Settings.SerializedMerchant).ID

                };
                var result = await apiService.AddNewCoupon(couponDTO);
                // Success needs all three conditions: a non-null response, IsError false and
                // Result true. A null response or a Result of false both lead to the error page.
                if (result != null && !result.IsError && result.Result)
                {
                    IsLoading = false;
                    // The alert is not awaited, so navigation to MasterPage starts while the
                    // confirmation is still shown.
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CouponAddedTxt", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                    await NavigationService.NavigateAsync("MasterPage");

                }
                else
                {
                    IsLoading = false;
                    await NavigationService.NavigateAsync("GeneralErrorPage", useModalNavigation: true, animated: true);
                }


            }
            catch (Exception ex)
            {
                IsLoading = false;
                Crashes.TrackError(ex);
                // The raw exception message is shown to the user, and the error page then opens on
                // top of it.
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), ex.Message, CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                await NavigationService.NavigateAsync("GeneralErrorPage", useModalNavigation: true, animated: true);
            }
        }

        private void SaveCouponToDraft()
        {
            // Only shows the NewFeatureComming message; nothing is saved.
            PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("NewFeatureComming", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
        }
        #endregion
    }
}
