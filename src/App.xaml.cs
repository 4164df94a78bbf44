/*
 * Sets up the app's startup and its navigation registrations. Prism calls RegisterTypes first, so
 * every page name is mapped to its page and view model before OnInitialized runs. OnInitialized
 * then loads the XAML resources, registers the Syncfusion license and applies the saved language.
 * On iOS it also sets the layout direction, and it opens MasterPage last.
 */
using System;
using Syncfusion.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism;
using Prism.Ioc;
using MelviRia.ViewModels;
using MelviRia.DependencyServices;
using MelviRia.Helpers;
using Prism.Unity;
using MelviRia.Views;
using MelviRia.Views.CopounViews;
using MelviRia.Views.ErrorsViews;
using MelviRia.Views.MainViews;
using MelviRia.Views.OffersViews;
using MelviRia.Views.Payment;
using MelviRia.Views.UserViews;
using MelviRia.Wrapper;

namespace MelviRia
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Used when no platform initializer is supplied; it chains with a null initializer, so
        /// only the registrations in RegisterTypes apply.
        /// </summary>
        public App()
            : this(null)
        {
        }

        public App(IPlatformInitializer initializer)
            : base(initializer)
        { }

        protected override async void OnInitialized()
        {
            InitializeComponent();
            // Registered before the first navigation, so any Syncfusion control on the pages shown
            // afterwards is created after the key is in place.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // The platform service applies the stored language, so culture-dependent text and
            // formatting in the first page follow Settings.CurrentLanguage.
            DependencyService.Get<ILocalize>().SetLocale(Settings.CurrentLanguage);

            // Only iOS gets an explicit flow-direction call here; other platforms keep whatever
            // layout direction they already have.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only the exact value "ar" selects right-to-left; any other value, including an
                // empty or unset language, falls to left-to-right.
                if (Settings.CurrentLanguage == "ar")
                {
                    DependencyService.Get<IIOSFlowDirection>().SetLayoutRTL();
                }
                else
                {
                    DependencyService.Get<IIOSFlowDirection>().SetLayoutLTR();
                }
            }

            // Runs last so the first page is built with the locale and layout direction already
            // applied; "MasterPage" resolves through the registration below.
            await NavigationService.NavigateAsync(@"MasterPage");
        }

        /// <summary>
        /// Every page under the name the view models navigate to, with its view model where the
        /// page's namespace does not give it.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register is transient in Prism, so each resolution of IWrapper yields a new Wrapper.
            containerRegistry.Register<IWrapper, Wrapper.Wrapper>();

            // Registering NavigationPage lets navigation paths wrap a page in a navigation stack.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MasterPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<LogInPage, LogInPageViewModel>();
            containerRegistry.RegisterForNavigation<RegistrationPage, RegistrationPageViewModel>();
            containerRegistry.RegisterForNavigation<ResetPasswordPage, ResetPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountVerification, AccountVerificationViewModel>();
            containerRegistry.RegisterForNavigation<AccountVerificationSubmit, AccountVerificationSubmitViewModel>();
            containerRegistry.RegisterForNavigation<OffersMainPage, OffersMainPageViewModel>();
            containerRegistry.RegisterForNavigation<AddCopounPage, AddCopounPageViewModel>();
            containerRegistry.RegisterForNavigation<AddCopounInfoPage, AddCopounInfoPageViewModel>();
            containerRegistry.RegisterForNavigation<AddCopounTermsPage, AddCopounTermsPageViewModel>();
            containerRegistry.RegisterForNavigation<AddCopounPreviewPage, AddCopounPreviewPageViewModel>();
            // These three error pages share ErrorPageViewModel.
            containerRegistry.RegisterForNavigation<AuthenticationFailPage, ErrorPageViewModel>();
            containerRegistry.RegisterForNavigation<GeneralErrorPage, ErrorPageViewModel>();
            containerRegistry.RegisterForNavigation<LoginFailPage, ErrorPageViewModel>();
            // NoInternetPage binds to the plain ViewModelBase.
            containerRegistry.RegisterForNavigation<NoInternetPage, ViewModelBase>();
            containerRegistry.RegisterForNavigation<PrivacyPolicyPage>();
            containerRegistry.RegisterForNavigation<AboutUsPage, AboutUsPageViewModel>();
            containerRegistry.RegisterForNavigation<ProfilePage, ProfilePageViewModel>();
            containerRegistry.RegisterForNavigation<ContactUsPage, ContactUsPageViewModel>();
            containerRegistry.RegisterForNavigation<PaymentMethodsPage, PaymentMethodsPageViewModel>();
            containerRegistry.RegisterForNavigation<AddNewCardPage, AddNewCardPageViewModel>();
            containerRegistry.RegisterForNavigation<RedeemPage, RedeemPageViewModel>();
            containerRegistry.RegisterForNavigation<CheckOutPagePage, CheckOutPagePageViewModel>();
        }
    }
}
