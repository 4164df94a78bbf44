/*
 * Fetches every coupon from the coupon REST service when the view model is built, converts the
 * DTOs to CouponModel through the injected wrapper, and splits them into bindable lists by their
 * ValidFrom and ValidTo dates. The refresh command reruns the same load while IsRefreshing is
 * true. The delete command removes SelectedFromActive through the service and, on success, drops
 * it from the active list. A failed or empty response, or any exception, ends on the modal
 * GeneralErrorPage. Exceptions are also sent to App Center Crashes and shown in an alert. Both
 * operations raise the shared IsLoading flag while they run.
 */
using MelviRia.Helpers;
using MelviRia.Models;
using MelviRia.OnlineServices;
using MelviRia.Wrapper;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MelviRia.ViewModels
{
    public class OffersMainPageViewModel : ViewModelBase
    {
        #region Properties Declarations

        /// <summary>
        /// The wrapper is used only to turn the fetched DTO list into CouponModel objects.
        /// </summary>
        private readonly IWrapper _wrapper;

        /// <summary>
        /// These lists have no initializer, so they stay null until a load fills them.
        /// </summary>
        public ObservableCollection<CouponModel> ActiveOffersList { get; set; }

        public ObservableCollection<CouponModel> PausedOffersList { get; set; }

        public ObservableCollection<CouponModel> PendingOffersList { get; set; }

        public ObservableCollection<CouponModel> DraftOffersList { get; set; }

        private bool _isRefreshing;

        /// <summary>
        /// SetProperty raises a change notice only when the value differs.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        /// <summary>
        /// Each read of this property creates a new Command. The body sets IsRefreshing around the
        /// same Loading call, so a pull-to-refresh spinner stops when loading ends.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
        {
            IsRefreshing = true;

            await Loading();

            IsRefreshing = false;
        });


        private CouponModel _selectedFromActive;

        /// <summary>
        /// DeleteCoupon reads this coupon's ID, so it must be set before that command runs. If it
        /// is null, the read throws inside the try block and is handled like any other failure.
        /// </summary>
        public CouponModel SelectedFromActive
        {
            get { return _selectedFromActive; }
            set { SetProperty(ref _selectedFromActive, value); }
        }

        public ICommand LoadingCommand { get; set; }

        public ICommand DeleteCouponCommand { get; set; }

        #endregion

        #region Constructor

        public OffersMainPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IWrapper wrapper)
            : base(navigationService, pageDialogService)
        {
            _wrapper = wrapper;

            LoadingCommand = new DelegateCommand(async () =>
            {
                await Loading();
            });

            DeleteCouponCommand = new DelegateCommand(async () =>
            {
                await DeleteCoupon();
            });



            // Loading starts from the constructor. The constructor returns at the first await, so
            // the lists fill in later.
            LoadingCommand.Execute(null);

        }

        #endregion

        #region Private Functions

        private async Task Loading()
        {
            try
            {
                IsLoading = true;
                // Refit builds a client for ICouponService against the service base URL on every
                // call.
                Metadata<System.Collections.Generic.List<DTOs.CouponDTO>> serviceMetadata = await
                RestService.For<ICouponService>(ConstantValues.TeltenoServiceUrl).GetAllCoupons();

                // All four checks must pass. A response with zero coupons counts as a failure: for
                // example, an empty Result skips to the else branch and opens the error page.
                if (serviceMetadata != null &&
                    !serviceMetadata.IsError &&
                    serviceMetadata.Result != null
                    && serviceMetadata.Result.Count > 0)
                {
                    var coupons = _wrapper.ConvertFromCouponDTOToCouponModel(serviceMetadata.Result);
                    // If the conversion yields null or nothing, the lists keep their previous
                    // contents and loading just ends, without showing the error page.
                    if (coupons != null && coupons.Count > 0)
                    {
                        // Each list is replaced with a new instance rather than cleared. That is
                        // why each one needs its own change notice below before bindings see it.
                        // DateTime.Now is read again for every coupon. Example: a coupon valid
                        // from yesterday to next week goes to the active list. One that ran from
                        // last month to yesterday goes to the paused list.
                        ActiveOffersList = new ObservableCollection<CouponModel>(coupons.Where(x => x.ValidTo >= DateTime.Now && x.ValidFrom <= DateTime.Now));
                        PausedOffersList = new ObservableCollection<CouponModel>(coupons.Where(x => x.ValidTo <= DateTime.Now && x.ValidFrom <= DateTime.Now));
                        PendingOffersList = new ObservableCollection<CouponModel>(coupons.Where(x => x.ValidTo == x.ValidFrom));
                        DraftOffersList = new ObservableCollection<CouponModel>(coupons.Where(x => x.ValidTo == x.ValidFrom));

                    	RaisePropertyChanged(nameof(ActiveOffersList));
                        RaisePropertyChanged(nameof(PausedOffersList));
                        RaisePropertyChanged(nameof(PendingOffersList));
                        RaisePropertyChanged(nameof(DraftOffersList));
                    }
                }
                else
                {
                    // The busy flag is cleared before navigating, because the return skips the
                    // reset further down.
                    IsLoading = false;
                    await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true, true);

                    return;
                }

                IsLoading = false;

            }
            catch (Exception e)
            {
                IsLoading = false;
                // Reports the handled exception to App Center before the user sees the alert and
                // the error page.
                Crashes.TrackError(e);
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                        e.Message,
                        CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true, true);
            }
        }

        private async Task DeleteCoupon()
        {
            try
            {
                IsLoading = true;
                // Success here needs a non-null response with no error flag and a Result of true.
                // A false Result is treated as a failure.
                Metadata<bool> serviceMetadata = await
                RestService.For<ICouponService>(ConstantValues.TeltenoServiceUrl).DeleteCoupon(SelectedFromActive.ID);

                if (serviceMetadata != null &&
                    !serviceMetadata.IsError &&
                    serviceMetadata.Result)
                {
                    IsLoading = false;
                    // Only the active list is updated. The coupon stays in any other list it was
                    // sorted into until the next load.
                    ActiveOffersList.Remove(SelectedFromActive);
                    RaisePropertyChanged(nameof(ActiveOffersList));
                    PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                        CurrentResourceManager.GetString("CouponDeletedSuccessTxt", new CultureInfo(AppCurrentLanguage)),
                        CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                }
                else
                {
                    // A rejected or failed delete leaves every list unchanged and opens the error
                    // page.
                    IsLoading = false;
                    await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true, true);

                    return;
                }

                IsLoading = false;

            }
            catch (Exception e)
            {
                IsLoading = false;
                Crashes.TrackError(e);
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)),
                        e.Message,
                        CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                await NavigationService.NavigateAsync("GeneralErrorPage", null, useModalNavigation: true, true);
            }
        }

        #endregion
    }
}
