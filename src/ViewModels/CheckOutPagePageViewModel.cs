using MelviRia.Models;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// Checkout with the card chosen on RedeemPage. As on AddCopounPage, the page's "-" is bound to
    /// AddQuantityCommand and its "+" to DeleteQuantityCommand.
    /// </summary>
    public class CheckOutPagePageViewModel : ViewModelBase
    {
        private PaymentMethodModel _selectedPaymentMethod;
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

        public ICommand AddQuantityCommand { get; set; }
        public ICommand DeleteQuantityCommand { get; set; }
        public ICommand SwithPaymentCommand { get; set; }
        public ICommand GoToPaymentMethodsCommand { get; set; }

        public CheckOutPagePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            AddQuantityCommand = new DelegateCommand(() => { if (Quantity > 1) Quantity--; });
            DeleteQuantityCommand = new DelegateCommand(() => Quantity++);
            SwithPaymentCommand = new DelegateCommand(async () => await SwithPayment());
            GoToPaymentMethodsCommand = GoBackCommand;
        }

        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            SelectedPaymentMethod = parameters.GetValue<PaymentMethodModel>(nameof(SelectedPaymentMethod));
        }

        private async Task SwithPayment()
        {
            await NavigationService.NavigateAsync("RedeemPage");
        }
    }
}
