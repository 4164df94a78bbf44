/*
 * Master-detail page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MasterPage : MasterDetailPage
	{
		public MasterPage ()
		{
			// Builds the XAML-declared layout onto this page.
			InitializeComponent ();
		}
	}
}
