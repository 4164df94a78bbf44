/*
 * Code-behind for a login page that builds its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MelviRia.Views.MainViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogInPage : ContentPage
    {
        public LogInPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled, so Xamarin.Forms applies its
            // default back behavior.
            return false; 
        }
    }
}
