/*
 * Code-behind for a Xamarin.Forms page that loads its XAML layout and keeps default back-button
 * behaviour.
 */
using Xamarin.Forms;

namespace MelviRia.Views.MainViews
{
    public partial class ResetPasswordPage : ContentPage
    {
        public ResetPasswordPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the default back navigation proceed; true would cancel it.
            return false;
        }
    }
}
