using Xamarin.Forms;

namespace MelviRia.Views.CopounViews
{
    public partial class AddCopounPreviewPage : ContentPage
    {
        public AddCopounPreviewPage()
        {
            // Builds the XAML tree; Prism then autowires the view model.
            InitializeComponent();
        }
    }
}
