/*
 * Code-behind for a Xamarin.Forms page that sets its busy indicator's animation once the XAML is
 * loaded, and leaves back-button handling at its default.
 */
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Prism.Mvvm;

namespace MelviRia.Views.Payment
{
    public partial class PaymentMethodsPage : ContentPage
    {
        public PaymentMethodsPage()
        {
            InitializeComponent();
            // BusyIndicator only exists after InitializeComponent builds the XAML, so this must
            // follow it.
            BusyIndicator.AnimationType = (AnimationTypes)15;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the platform's default back navigation go ahead.
            return false;
        }
    }
}
