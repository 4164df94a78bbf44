using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.OffersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersMainPage : ContentPage
    {
        /// <summary>
        /// Code-behind only loads the XAML; Prism autowires the view model.
        /// </summary>
        public OffersMainPage()
        {
            // Must run first so named XAML elements and bindings exist.
            InitializeComponent();
        }
    }
}
