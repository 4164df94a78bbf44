/*
 * Code-behind for the page ContactUsPageViewModel opens when there is no internet; it only loads
 * its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.ErrorsViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetPage : ContentPage
    {
        public NoInternetPage()
        {
            InitializeComponent();
        }
    }
}
