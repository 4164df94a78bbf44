/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout declared in XAML.
 */
using MelviRia.Helpers;
using Xamarin.Forms;

namespace MelviRia.Views.MainViews
{
    public partial class ContactUsPage : ContentPage
    {
        public ContactUsPage()
        {
            InitializeComponent();
        }
    }
}
