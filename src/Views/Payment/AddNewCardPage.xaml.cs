/*
 * Code-behind for a compiled XAML page that only loads its markup and leaves back navigation to
 * the platform.
 */
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewCardPage : Xamarin.Forms.ContentPage
    {
        public AddNewCardPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the default back navigation go ahead; returning true would
            // cancel it.
            return false;
        }
    }
}
