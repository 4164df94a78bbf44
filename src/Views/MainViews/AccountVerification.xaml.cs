/*
 * Code-behind whose constructor only loads the compiled XAML layout, so all of the page's content
 * is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.MainViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountVerification : ContentPage
    {
        public AccountVerification()
        {
            InitializeComponent();
        }
    }
}
