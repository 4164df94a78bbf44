/*
 * Code-behind for a content view whose button opens a new main page modally.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountVerified : ContentView
    {
        public AccountVerified()
        {
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushModalAsync(new MainPage());
        }
    }
}
