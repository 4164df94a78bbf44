/*
 * Code-behind for a Xamarin.Forms page that loads its compiled XAML and leaves back navigation
 * unblocked.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.MainViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountVerificationSubmit : ContentPage
    {
        public AccountVerificationSubmit()
        {
			InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
			// False lets the back press proceed as normal.
			return false;
		}
	}
}
