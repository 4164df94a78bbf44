/*
 * Code-behind for a compiled XAML page that loads its markup on construction and leaves hardware
 * back presses to default handling.
 */
using System.Runtime.CompilerServices;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckOutPagePage : ContentPage
    {
        public CheckOutPagePage()
        {
            InitializeComponent();
           
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false marks the press as unhandled, so the default back navigation still
            // runs.
            return false;
        }
    }
}
