/*
 * Backs the form for creating a coupon. The user sets a title, a description, validity dates, a
 * category from a fixed list, a quantity and a discount. The discount moves in steps of 10 between
 * 10 and 80 percent, and FinalPriceWithDiscount tracks it against a base price of 200.
 * GoToCopounInfoPageCommand validates the input, copies it into the shared CurrentCoupon and
 * navigates to AddCopounInfoPage.
 */
using MelviRia.DTOs;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    public class AddCopounPageViewModel : ViewModelBase
    {
        #region Variables

        private bool _isOfferCategoryShown;
        /// <summary>
        /// Starts at the int default of 0. Only AddQuantity and DeleteQuantity change it, and the
        /// validation in GoToCopounInfoPage does not look at it.
        /// </summary>
        private int _quantity;
        private string _selectedCategory;
        private double _finalPriceWithDiscount;
        private string _couponTitle;
        private string _offerDescription;

        #endregion

        #region Property

        public bool IsOfferCategoryShown
        {
            get
            {
                return _isOfferCategoryShown;
            }
            set
            {
                SetProperty(ref _isOfferCategoryShown, value);
            }
        }

        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                SetProperty(ref _quantity, value);
            }
        }

        /// <summary>
        /// These are plain auto-properties without change notification. Both start at
        /// DateTime.MinValue unless the view sets them.
        /// </summary>
        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        public string SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                SetProperty(ref _selectedCategory, value);
            }
        }
        /// <summary>
        /// Filled in the constructor with four fixed entries. SelectedCategory is not checked
        /// against this list and may still be null when the coupon is built.
        /// </summary>
        public ObservableCollection<string> Categories { get; set; }

        public double FinalPriceWithDiscount
        {
            get
            {
                return _finalPriceWithDiscount;
            }
            set
            {
                SetProperty(ref _finalPriceWithDiscount, value);
            }
        }

        public int DiscountPercentage
        {
            get
            {
                return _discountPercentage;
            }
            set
            {
                SetProperty(ref _discountPercentage, value);
            }
        }

        public string CouponTitle
        {
            get
            {
                return _couponTitle;
            }
            set
            {
                SetProperty(ref _couponTitle, value);
            }
        }

        public string OfferDescription
        {
            get
            {
                return _offerDescription;
            }
            set
            {
                SetProperty(ref _offerDescription, value);
            }
        }
        public ICommand ShowOfferCategoryCommand { get; set; }
        public ICommand GoToCopounInfoPageCommand { get; set; }
        public ICommand AddQuantityCommand { get; set; }
        public ICommand DeleteQuantityCommand { get; set; }
        public ICommand DiscountMinCommand { get; set; }
        public ICommand DiscountPlusCommand { get; set; }
        #endregion

        #region constructor

        /// <summary>
        /// Field initializers run before the constructor body, so InitCommands already sees 10 when
        /// it computes the starting price.
        /// </summary>
        int _discountPercentage = 10;
        public AddCopounPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            InitCommands();
            Categories = new ObservableCollection<string>();
            Categories.Add("Categories001");
            Categories.Add("Categories002");
            Categories.Add("Categories003");
            Categories.Add("Categories004");
        }

        #endregion

        #region Methods

        private void InitCommands()
        {
            ShowOfferCategoryCommand = new DelegateCommand(() => ShowOfferCategory());
            GoToCopounInfoPageCommand = new DelegateCommand(async () => await GoToCopounInfoPage());
            AddQuantityCommand = new DelegateCommand(() => AddQuantity());
            DeleteQuantityCommand = new DelegateCommand(() => DeleteQuantity());
            DiscountMinCommand = new DelegateCommand(() => DiscountMin());
            DiscountPlusCommand = new DelegateCommand(() => DiscountPlus());


            // Uses integer arithmetic on a base of 200. At 10 percent, 200 * 10 / 100 = 20, giving
            // 180. The steppers then move the price by 20 per 10-point step, so it stays equal to
            // 200 - 2 * DiscountPercentage.
            FinalPriceWithDiscount = 200 - ((200 * DiscountPercentage) / 100);
        }

        private async Task GoToCopounInfoPage()
        {
            // Both strings must be non-blank and at least 4 characters long. ValidFrom is a
            // non-nullable DateTime, so its ToString checks always pass; the end date may not come
            // before the start date.
            if (
                string.IsNullOrEmpty(this.OfferDescription)
                || string.IsNullOrWhiteSpace(this.OfferDescription)
                || this.OfferDescription?.Length < 4
                || string.IsNullOrEmpty(this.CouponTitle)
                || string.IsNullOrWhiteSpace(this.CouponTitle)
                || this.CouponTitle?.Length < 4
                || string.IsNullOrEmpty(this.ValidFrom.ToString())
                || string.IsNullOrWhiteSpace(this.ValidFrom.ToString())
                || this.CouponTitle?.Length < 4
                || this.ValidTo < this.ValidFrom
                )
            {
                // The alert is not awaited, so the method returns while the dialog is still open,
                // and CurrentCoupon stays as it was.
                IsLoading = false;
                PageDialogService.DisplayAlertAsync(CurrentResourceManager.GetString("AppName", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("InvalidDataMSG", new CultureInfo(AppCurrentLanguage)), CurrentResourceManager.GetString("CancelTitle", new CultureInfo(AppCurrentLanguage)));
                return;
            }





            // A new coupon replaces the shared CurrentCoupon, which the preview page reads.
            CurrentCoupon = new CouponDTO();
            // FinalPriceWithDiscount is not copied. Only the percentage travels with the coupon.
            CurrentCoupon.Description = this.OfferDescription;
            CurrentCoupon.Title = this.CouponTitle;
            CurrentCoupon.ValidFrom = this.ValidFrom;
            CurrentCoupon.ValidTo = this.ValidTo;
            CurrentCoupon.Quantity = this.Quantity;
            CurrentCoupon.Category = this.SelectedCategory;
            CurrentCoupon.DiscountPercentage = this.DiscountPercentage;
            await NavigationService.NavigateAsync("AddCopounInfoPage");
        }


        private void ShowOfferCategory()
        {
            // Each call flips the flag, so the same command both opens and closes the category
            // list.
            IsOfferCategoryShown = !IsOfferCategoryShown;
        }

        /// <summary>
        /// Increases the quantity by one, with no upper bound.
        /// </summary>
        private void AddQuantity()
        {
            Quantity = Quantity + 1;
        }

        /// <summary>
        /// Decreases the quantity, stopping at 1. A quantity of 0 or below is left unchanged.
        /// </summary>
        private void DeleteQuantity()
        {
            if (Quantity <= 1)
                return;

            Quantity = Quantity - 1;
        }

        private void DiscountMin()
        {
            // This is the lower bound. At 10 percent or below nothing changes, so the price never
            // rises above 180.
            if (DiscountPercentage <= 10)
                return;

            // Price and percentage move together by one step. From 30 percent, a price of 140
            // becomes 160 and the percentage becomes 20.
            FinalPriceWithDiscount += 20;
            DiscountPercentage -= 10;
        }

        private void DiscountPlus()
        {
            // This is the upper bound. At 80 percent the price is 200 - 160 = 40, and further
            // presses are ignored.
            if (DiscountPercentage >= 80)
                return;

            FinalPriceWithDiscount -= 20;
            DiscountPercentage += 10;
        }
        #endregion

    }
}
