/*
 * Code-behind for a page of payment methods: tapping one hands the tapped item to the bound view
 * model's checkout, and back presses are not intercepted.
 */
using System;
using MelviRia.Models;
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

			// Assumes the autowired BindingContext is a RedeemPageViewModel; checkout gets the
			// tapped card.
			await (BindingContext as RedeemPageViewModel).GoToCheckOut(e.Item as PaymentMethodModel);

		}

        /// <summary>
        /// Returning false reports the press as unhandled, so default back navigation still
        /// happens.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

    }
}
