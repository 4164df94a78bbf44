/*
 * Code-behind for a Xamarin.Forms error page that loads its compiled XAML layout and leaves the
 * hardware back button's default behaviour in place.
 */
using MelviRia.Views.ErrorsViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.ErrorsViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralErrorPage : ContentPage
    {
        public GeneralErrorPage()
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
