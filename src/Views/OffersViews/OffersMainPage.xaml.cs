using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.SfTabView.XForms;
using Xamarin.Forms;

namespace MelviRia.Views.OffersViews
{
    public partial class OffersMainPage : ContentPage
    {
        public OffersMainPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
