/*
 * Xamarin.Forms page whose layout comes from its paired XAML.
 */
using Xamarin.Forms;

namespace MelviRia.Views.CopounViews
{
    public partial class AddCopounInfoPage : ContentPage
    {
        public AddCopounInfoPage()
        {
            // Builds the XAML-declared controls; named elements are null before this.
            InitializeComponent();
        }
    }
}
