using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.CopounViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddCopounPage : ContentPage
	{
		public AddCopounPage ()
		{
			// Builds the XAML layout; Prism autowires the view model as binding context.
			InitializeComponent ();
		}
	}
}
