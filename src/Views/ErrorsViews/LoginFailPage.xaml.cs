/*
 * Content page whose layout comes from its XAML, compiled ahead of time by the attribute.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.ErrorsViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginFailPage : ContentPage
    {
        public LoginFailPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled, so the default navigation still
            // runs.
            return false;
        }
    }
}
