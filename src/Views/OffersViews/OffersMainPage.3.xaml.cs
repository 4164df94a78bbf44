using Newtonsoft.Json;
using Refit;
using MelviRia.Model;
using MelviRia.ViewModels.OffersViewModels;
using Syncfusion.XForms.TabView;
using Newtonsoft.Json;
using Refit;
using MelviRia.Services.HttpClientService;
using MelviRia.ViewModels.GeneralViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelviliaApp.Views.GeneralViews;

namespace MelviRia.Views.OffersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersMainPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the offers page; the list named activeOffersUIList is declared in the
        /// XAML, and nothing here fills it.
        /// </summary>
        public OffersMainPage()
        {
            // Must run first, since it builds the XAML tree and assigns named fields like
            // activeOffersUIList.
            InitializeComponent();
        }
    }
}
