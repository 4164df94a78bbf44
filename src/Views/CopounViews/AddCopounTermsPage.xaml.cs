/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;

namespace MelviRia.Views.CopounViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCopounTermsPage : ContentPage
    {
        public AddCopounTermsPage()
        {
            // Builds the controls declared in XAML; named elements are null before this call.
            InitializeComponent();
        }
    }
}
