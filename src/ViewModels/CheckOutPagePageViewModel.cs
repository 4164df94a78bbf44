/*
 * Holds the checkout state: the card chosen on RedeemPage and a quantity that starts at 1. The
 * minus button lowers the quantity but never below 1. Switching card pushes RedeemPage, which
 * navigates to a checkout page again with the newly tapped card.
 */
using MelviRia.Models;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// Checkout with the card chosen on RedeemPage.
    /// </summary>
    public class CheckOutPagePageViewModel : ViewModelBase
    {
        private PaymentMethodModel _selectedPaymentMethod;
        /// <summary>
        /// Starts at 1, the lowest value the decrement allows.
        /// </summary>
        private int _quantity = 1;

        public PaymentMethodModel SelectedPaymentMethod
        {
            get { return _selectedPaymentMethod; }
            set { SetProperty(ref _selectedPaymentMethod, value); }
        }

        public int Quantity
        {
            get { return _quantity; }
            set { SetProperty(ref _quantity, value); }
        }

        public ICommand DeleteQuantityCommand { get; set; }
        public ICommand AddQuantityCommand { get; set; }
        public ICommand SwithPaymentCommand { get; set; }
        public ICommand GoToPaymentMethodsCommand { get; set; }

        public CheckOutPagePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            // At 1 the decrement does nothing, so the quantity never drops below 1.
            DeleteQuantityCommand = new DelegateCommand(() => { if (Quantity > 1) Quantity--; });
            AddQuantityCommand = new DelegateCommand(() => Quantity++);
            SwithPaymentCommand = new DelegateCommand(async () => await SwithPayment());
            // Shares the base class's back command, so it returns to the page below.
            GoToPaymentMethodsCommand = GoBackCommand;
        }

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            // Read under the property's own name, the same nameof key that
            // RedeemPageViewModel.GoToCheckOut uses when it navigates here.
            SelectedPaymentMethod = parameters.GetValue<PaymentMethodModel>(nameof(SelectedPaymentMethod));
        }

        private async Task SwithPayment()
        {
            // Pushes RedeemPage rather than going back to it, so choosing a card there pushes
            // another checkout page.
            await NavigationService.NavigateAsync("RedeemPage");
        }
    }
}
