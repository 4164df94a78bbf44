/*
 * Code-behind for a XAML page that only loads its markup.
 */
namespace MelviRia.Views.CopounViews
{
    public partial class AddCopounPreviewPage : Xamarin.Forms.ContentPage
    {
        public AddCopounPreviewPage()
        {
            // Builds the controls from the paired XAML; named elements exist only afterwards.
            InitializeComponent();
        }
    }
}
