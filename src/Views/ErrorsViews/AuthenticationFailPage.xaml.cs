/*
 * Code-behind for a compiled XAML page that loads its layout and leaves hardware back presses
 * unhandled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.ErrorsViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthenticationFailPage : ContentPage
    {
        public AuthenticationFailPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // False marks the press unhandled, so the platform's default back navigation proceeds.
            return false;
        }
    }
}
