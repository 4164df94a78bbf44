/*
 * Profile page built from its XAML layout, with default back-button behaviour.
 */
using Xamarin.Forms;
namespace MelviRia.Views.UserViews
{
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            // False means unhandled, so normal back navigation still happens.
            return false;
        }
    }
}
