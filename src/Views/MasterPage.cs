/*
 * Builds a master-detail shell whose master is a slide menu with a user header, language switches
 * and command-bound items, and whose detail is a navigation page around MainPage. It loads XAML at
 * runtime when a provider supplies it, otherwise it builds the tree in code.
 */
#pragma warning disable CA1822

using System.Reflection;

namespace MelviRia.Views
{
    public partial class MasterPage : global::Xamarin.Forms.MasterDetailPage
    {
        private global::Xamarin.Forms.ContentPage slideMenu;
        private global::MelviRia.Views.MainPage defaultView;

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MasterPage));
            // Both lookups need the loaded XAML to name its elements "slideMenu" and
            // "defaultView".
            slideMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>(this, "slideMenu");
            defaultView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::MelviRia.Views.MainPage>(this, "defaultView");
        }

        /// <summary>
        /// The code-built path registers the same names in a NameScope.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
        private void InitializeComponent()
        {
            
            global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery = new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
            resourceLoadingQuery.AssemblyName = typeof(MasterPage).GetTypeInfo().Assembly.GetName();
            resourceLoadingQuery.ResourcePath = "Views/MasterPage.xaml";

            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(resourceLoadingQuery))
            {
            
                __InitComponentRuntime();
            
                return;
            }

            if(global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null)
            {
            
                __InitComponentRuntime();
            
                return;
            }

            global::Xamarin.Forms.ResourceDictionary appResources = global::Xamarin.Forms.Application.Current.Resources;
            global::Xamarin.Forms.Color accentColor = (global::Xamarin.Forms.Color)appResources["AccentColor"];
            global::Xamarin.Forms.Style titlesLabelStyle = (global::Xamarin.Forms.Style)appResources["TitelsLabelStyle"];
            global::Xamarin.Forms.Color baseTextDarkColor = (global::Xamarin.Forms.Color)appResources["BaseTextDarkColor"];

            string Translate(string key)
            {
                global::MelviRia.Helpers.TranslateExtension translateExtension = new global::MelviRia.Helpers.TranslateExtension();
                translateExtension.Text = key;
                return (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension).ProvideValue(null);
            }

            global::Xamarin.Forms.Label CreateLanguageLabel(string textKey, string language)
            {
                global::Xamarin.Forms.Label label = new global::Xamarin.Forms.Label();
                label.FontAttributes = global::Xamarin.Forms.FontAttributes.Bold;
                label.FontSize = (double)new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Small");
                label.Text = Translate(textKey);
                label.TextColor = global::Xamarin.Forms.Color.White;
                label.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                global::Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding("ChangeLanguageCommand"));
                tapGestureRecognizer.CommandParameter = language;
                label.GestureRecognizers.Add(tapGestureRecognizer);
                return label;
            }

            global::Xamarin.Forms.Label CreateSeparatorLabel()
            {
                global::Xamarin.Forms.Label label = new global::Xamarin.Forms.Label();
                label.FontAttributes = global::Xamarin.Forms.FontAttributes.Bold;
                label.Style = titlesLabelStyle;
                label.Text = "  |  ";
                return label;
            }

            global::Xamarin.Forms.StackLayout CreateMenuItem(string commandPath, string iconFile, string textKey)
            {
                global::Xamarin.Forms.StackLayout menuItem = new global::Xamarin.Forms.StackLayout();
                menuItem.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
                menuItem.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
                menuItem.Spacing = 25D;
                menuItem.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                global::Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding(commandPath));
                menuItem.GestureRecognizers.Add(tapGestureRecognizer);

                global::Xamarin.Forms.Image icon = new global::Xamarin.Forms.Image();
                icon.Aspect = global::Xamarin.Forms.Aspect.AspectFit;
                icon.HeightRequest = 15D;
                icon.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
                icon.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString(iconFile);
                icon.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                icon.WidthRequest = 15D;
                menuItem.Children.Add(icon);

                global::Xamarin.Forms.Label label = new global::Xamarin.Forms.Label();
                label.FontSize = (double)new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Small");
                label.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
                label.Style = titlesLabelStyle;
                label.Text = Translate(textKey);
                label.TextColor = baseTextDarkColor;
                label.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                menuItem.Children.Add(label);
                return menuItem;
            }

            global::Xamarin.Forms.ContentPage menuPage = new global::Xamarin.Forms.ContentPage();
            MainPage mainPage = new MainPage();
            global::Xamarin.Forms.NavigationPage navigationPage = new global::Xamarin.Forms.NavigationPage(mainPage);

            global::Xamarin.Forms.Internals.NameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("slideMenu", menuPage);
            if (menuPage.StyleId == null)
                menuPage.StyleId = "slideMenu";
            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("defaultView", mainPage);
            if (mainPage.StyleId == null)
                mainPage.StyleId = "defaultView";
            slideMenu = menuPage;
            defaultView = mainPage;

            SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(global::Prism.Mvvm.ViewModelLocator.AutowireViewModelProperty, global::System.Boolean.Parse("True"));
            SetBinding(global::Xamarin.Forms.VisualElement.FlowDirectionProperty, new global::Xamarin.Forms.Binding("AppFlowDirection"));
            SetValue(global::Xamarin.Forms.Page.IconProperty, (global::Xamarin.Forms.FileImageSource)new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("menuicon.png"));
            SetValue(global::Xamarin.Forms.MasterDetailPage.MasterBehaviorProperty, global::Xamarin.Forms.MasterBehavior.Popover);

            menuPage.Title = "Menu";
            menuPage.Icon = (global::Xamarin.Forms.FileImageSource)new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("menuicon.png");

            global::Xamarin.Forms.Grid menuGrid = new global::Xamarin.Forms.Grid();
            menuGrid.Padding = new global::Xamarin.Forms.Thickness(6D, 0D);
            menuGrid.BackgroundColor = accentColor;
            menuGrid.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            menuGrid.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            menuGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("0.4*") });
            menuGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*") });

            global::Xamarin.Forms.Grid headerGrid = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.Grid.SetRow(headerGrid, 0);
            headerGrid.Padding = new global::Xamarin.Forms.Thickness(20D, 6D);
            headerGrid.BackgroundColor = accentColor;
            headerGrid.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            headerGrid.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            headerGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("4*") });
            headerGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*") });
            headerGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*") });

            global::ImageCircle.Forms.Plugin.Abstractions.CircleImage userImage = new global::ImageCircle.Forms.Plugin.Abstractions.CircleImage();
            global::Xamarin.Forms.Grid.SetRow(userImage, 0);
            userImage.Aspect = global::Xamarin.Forms.Aspect.AspectFit;
            userImage.HeightRequest = 60D;
            userImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            userImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("LoginFail.png");
            userImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
            userImage.WidthRequest = 60D;
            headerGrid.Children.Add(userImage);

            global::Xamarin.Forms.Label userMailLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(userMailLabel, 1);
            userMailLabel.FontAttributes = global::Xamarin.Forms.FontAttributes.Bold;
            userMailLabel.FontSize = (double)new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Small");
            userMailLabel.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            userMailLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("CurrentUserMail"));
            userMailLabel.TextColor = global::Xamarin.Forms.Color.White;
            headerGrid.Children.Add(userMailLabel);

            global::Xamarin.Forms.StackLayout languageStack = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid.SetRow(languageStack, 2);
            languageStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            languageStack.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
            languageStack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
            languageStack.Children.Add(CreateLanguageLabel("EnLangTitle", "EN"));
            languageStack.Children.Add(CreateSeparatorLabel());
            languageStack.Children.Add(CreateLanguageLabel("FrLangTitle", "FR"));
            languageStack.Children.Add(CreateSeparatorLabel());
            languageStack.Children.Add(CreateLanguageLabel("ArLangTitle", "AR"));
            headerGrid.Children.Add(languageStack);
            menuGrid.Children.Add(headerGrid);

            global::Xamarin.Forms.ScrollView menuScrollView = new global::Xamarin.Forms.ScrollView();
            global::Xamarin.Forms.Grid.SetRow(menuScrollView, 1);
            menuScrollView.Margin = new global::Xamarin.Forms.Thickness(0D);
            menuScrollView.Padding = new global::Xamarin.Forms.Thickness(0D);
            menuScrollView.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            menuScrollView.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;

            global::Xamarin.Forms.StackLayout menuItemsStack = new global::Xamarin.Forms.StackLayout();
            menuItemsStack.Margin = new global::Xamarin.Forms.Thickness(0D);
            menuItemsStack.Padding = new global::Xamarin.Forms.Thickness(30D, 20D);
            menuItemsStack.BackgroundColor = global::Xamarin.Forms.Color.White;
            menuItemsStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            menuItemsStack.Orientation = global::Xamarin.Forms.StackOrientation.Vertical;
            menuItemsStack.Spacing = 22D;
            menuItemsStack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            menuItemsStack.Children.Add(CreateMenuItem("GoToHomePageCommand", "heart.png", "MenuHome"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToAccountPageCommand", "account.png", "MenuYouraccount"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToPrivacyPageCommand", "privacypolicy.png", "MenuPrivacypolicy"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToPaymentPageCommand", "paymentMenuIcon.png", "MenuPayment"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToHistoryPageCommand", "history.png", "MenuHistory"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToFaqsPageCommand", "faq.png", "MenuFaqs"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToContactUsPageCommand", "contactus.png", "MenuContactUs"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToAboutUsPageCommand", "aboutus.png", "MenuAboutUs"));
            menuItemsStack.Children.Add(CreateMenuItem("GoToLogoutPageCommand", "logouticon.png", "MenuLogOut"));

            menuScrollView.Content = menuItemsStack;
            menuGrid.Children.Add(menuScrollView);
            menuPage.Content = menuGrid;
            Master = menuPage;

            navigationPage.BarBackgroundColor = (global::Xamarin.Forms.Color)appResources["BaseBackgroundDarkColor"];
            navigationPage.BarTextColor = (global::Xamarin.Forms.Color)appResources["BaseTextLightColor"];
            navigationPage.Icon = (global::Xamarin.Forms.FileImageSource)new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("menuicon.png");
            mainPage.Title = Translate("HomeTitle");
            mainPage.Icon = (global::Xamarin.Forms.FileImageSource)new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("menuicon.png");
            Detail = navigationPage;
        }
    }
}
