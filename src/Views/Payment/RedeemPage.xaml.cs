using System;
using MelviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedeemPage : ContentPage
    {
        public RedeemPage()
        {
            InitializeComponent();
        }

		async void PaymentsList_ItemTapped(object sender, ItemTappedEventArgs e)

		{

			// Assumes the autowired BindingContext is a RedeemPageViewModel; checkout gets null,
			// not the tapped item.
			await (BindingContext as RedeemPageViewModel).GoToCheckOut(null);

		}

        protected override bool OnBackButtonPressed()
        {
            // False leaves the back press unhandled, so default back navigation still runs.
            return false;
        }

    }
}
