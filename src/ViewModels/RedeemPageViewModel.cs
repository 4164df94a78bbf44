/*
 * Extends PaymentMethodsPageViewModel, so the saved cards are read from Settings each time the
 * page shows. GoToCheckOut is public so the page can call it with the tapped card. It passes the
 * card under the SelectedPaymentMethod key that CheckOutPagePageViewModel reads.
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
    /// Choosing the card to pay with; the tapped card goes on to checkout.
    /// </summary>
    public class RedeemPageViewModel : PaymentMethodsPageViewModel
    {
        public ICommand GoToMainViewCommand { get; set; }

        public RedeemPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            GoToMainViewCommand = GoBackCommand;
        }

        public async Task GoToCheckOut(PaymentMethodModel paymentMethod)
        {
            await NavigationService.NavigateAsync("CheckOutPagePage", new NavigationParameters { { nameof(CheckOutPagePageViewModel.SelectedPaymentMethod), paymentMethod } });
        }
    }
}
