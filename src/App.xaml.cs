using System;
using MelviRia.Constants;
using Syncfusion.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MelviRia.Mock;
using MelviRia.Services;
using Prism;
using Prism.Ioc;
using MelviRia.ViewModels;
using MelviRia.Pages;
using MelviRia.DependencyServices;
using MelviRia.Helpers;
using Prism.Unity;
using MelviRia.Services.Auth;
using MelviRia.Services.Lugas;
using Plugin.Settings;
using MelviRia.Models.StaticModels;
using MelviRia.ViewModels.Filter;
using MelviRia.ViewModels.Profile;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using MelviRia.Services.QrCode;
using MelviRia.Services.Trips;
using MelviRia.Services.TripUser;
using MelviRia.Services.FbServices;

namespace MelviRia
{
    public partial class App : PrismApplication
    {
        public App()
            : this(null)
        {
        }

        public App(IPlatformInitializer initializer)
            : base(initializer)
        { }

        protected override async void OnInitialized()
        {
            // Loads the merged theme and converter resources before any page is created, so pages
            // can resolve them.
            InitializeComponent();
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // The locale is applied before navigation so the first page opens in the saved
            // language.
            DependencyService.Get<ILocalize>().SetLocale(Settings.CurrentLanguage);

            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only the exact value "ar" gives right-to-left; any other value, including null,
                // gives left-to-right.
                if (Settings.CurrentLanguage == "ar")
                {
                    DependencyService.Get<IIOSFlowDirection>().SetLayoutRTL();
                }
                else
                {
                    DependencyService.Get<IIOSFlowDirection>().SetLayoutLTR();
                }
            }

            await NavigationService.NavigateAsync(@"MasterPage");
        }
    }
}
