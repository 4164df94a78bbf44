using MelviRia.Helpers;
using MelviRia.Models;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// The saved cards, read from Settings each time the page is shown.
    /// </summary>
    public class PaymentMethodsPageViewModel : ViewModelBase
    {
        public ObservableCollection<PaymentMethodModel> PaymentMethodsList { get; set; }

        public ICommand GoToAddNewCardCommand { get; set; }

        public PaymentMethodsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            GoToAddNewCardCommand = new DelegateCommand(async () => await GoToAddNewCard());
        }

        /// <summary>
        /// Called when the page is opened and when it is shown again, after a card is added.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            PaymentMethodsList = JsonConvert.DeserializeObject<ObservableCollection<PaymentMethodModel>>(Settings.SerializedPaymentMethods);
            RaisePropertyChanged(nameof(PaymentMethodsList));
        }

        private async Task GoToAddNewCard()
        {
            await NavigationService.NavigateAsync("AddNewCardPage");
        }
    }
}
