using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.CopounViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCopounPage : ContentPage
    {
        /// <summary>
        /// Page layout comes from the XAML file, compiled at build time.
        /// </summary>
        public AddCopounPage()
        {
            // Must run first; named controls are null until the XAML loads.
            InitializeComponent();
        }
    }
}
