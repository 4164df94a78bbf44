/*
 * Code-behind for a resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
	{
		public LightTheme ()
		{
			// Loads the entries declared in the paired XAML into this dictionary.
			InitializeComponent ();
		}
	}
}
