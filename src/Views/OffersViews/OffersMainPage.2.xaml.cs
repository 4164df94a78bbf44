using MelviRia.Models;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using MelviRia.ViewModels;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using MelviRia.Helpers;
using Prism.Mvvm;
using Syncfusion.SfBusyIndicator.XForms;

namespace MelviRia.Views.OffersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersMainPage : ContentPage
    {
        /// <summary>
        /// Kept as a field, unlike the other lists.
        /// </summary>
        private Xamarin.Forms.ListView activeOffersUIList;

        public OffersMainPage()
        {
            InitializeComponent();

            //iOS Status bar color fix
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetPreferredStatusBarUpdateAnimation(UIStatusBarAnimation.Fade);
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetPrefersStatusBarHidden(StatusBarHiddenMode.False);
        }

        /// <summary>
        /// Builds the whole page in code instead of XAML. Bindings rely on the autowired view
        /// model, so the binding paths used here must match its property names.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Entry.AdjustsFontSizeToFitWidthProperty, true);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.PreferredStatusBarUpdateAnimationProperty, UIStatusBarAnimation.Slide);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.PrefersStatusBarHiddenProperty, StatusBarHiddenMode.False);
            ViewModelLocator.SetAutowireViewModel(this, true);
            SetBinding(FlowDirectionProperty, "AppFlowDirection");
            Style = GetResource<Style>("IOSStatusBarStyle");

            var mainGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(24, 0, 24, 0),
                BackgroundColor = GetResource<Color>("BaseBackgroundDarkColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(mainGrid, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(mainGrid, AbsoluteLayoutFlags.All);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header with back navigation
            var header = new StackLayout
            {
                Margin = new Thickness(0, 16),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(header, 0);
            var goBackTap = new TapGestureRecognizer();
            goBackTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoBackCommand");
            header.GestureRecognizers.Add(goBackTap);

            var backArrow = new Image
            {
                Margin = new Thickness(20, 0),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Source = "leftarrow.png",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            backArrow.SetBinding(Image.RotationYProperty, new Binding("AppCurrentLanguage", converter: GetResource<IValueConverter>("FlowDirectionToRotationY")));
            header.Children.Add(backArrow);
            header.Children.Add(new Label
            {
                Style = GetResource<Style>("TitelsLabelStyle"),
                Text = Translate("OffersTxt")
            });
            mainGrid.Children.Add(header);

            var offersFrame = new Frame
            {
                Margin = new Thickness(0, 0, 0, 15),
                Padding = new Thickness(0),
                BackgroundColor = GetResource<Color>("BaseBackgroundLight2Color"),
                CornerRadius = 18,
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(offersFrame, 1);

            var offersGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            offersGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.4, GridUnitType.Star) });
            offersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Banner
            var bannerGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            Grid.SetRow(bannerGrid, 0);
            bannerGrid.Children.Add(new Image
            {
                Margin = new Thickness(0),
                Aspect = Aspect.Fill,
                Source = "checkoutbackground.png"
            });
            bannerGrid.Children.Add(new Image
            {
                Margin = new Thickness(0),
                Aspect = Aspect.Fill,
                Source = "transperentBlack.png"
            });
            var bannerStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 9,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            bannerStack.Children.Add(new Image
            {
                Margin = new Thickness(0, 18),
                Aspect = Aspect.AspectFit,
                Source = "offersicon.png"
            });
            bannerStack.Children.Add(new Label
            {
                Style = GetResource<Style>("TitelsLabelStyle"),
                Text = "All Offers"
            });
            bannerGrid.Children.Add(bannerStack);
            offersGrid.Children.Add(bannerGrid);

            // Offer tabs
            var offersTabView = new SfTabView
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TabHeaderBackgroundColor = Color.White,
                TabHeaderPosition = TabHeaderPosition.Top,
                TabHeight = 37,
                VerticalOptions = LayoutOptions.StartAndExpand,
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    Position = SelectionIndicatorPosition.Bottom,
                    StrokeThickness = 2,
                    Color = GetResource<Color>("AccentColor")
                }
            };
            Grid.SetRow(offersTabView, 1);

            activeOffersUIList = CreateOffersList("ActiveOffersList", ListViewSelectionMode.Single);
            activeOffersUIList.SetBinding(Xamarin.Forms.ListView.SelectedItemProperty, "SelectedFromActive", BindingMode.TwoWay);
            activeOffersUIList.ItemTemplate = new DataTemplate(new ActiveOffersTemplate { root = this }.LoadDataTemplate);
            offersTabView.Items.Add(CreateOffersTab("Active offers", activeOffersUIList));

            var pendingOffersList = CreateOffersList("PendingOffersList", ListViewSelectionMode.None);
            pendingOffersList.ItemTemplate = new DataTemplate(new PendingOffersTemplate { root = this }.LoadDataTemplate);
            offersTabView.Items.Add(CreateOffersTab("Pending", pendingOffersList));

            var pausedOffersList = CreateOffersList("PausedOffersList", ListViewSelectionMode.None);
            pausedOffersList.ItemTemplate = new DataTemplate(new PausedOffersTemplate { root = this }.LoadDataTemplate);
            offersTabView.Items.Add(CreateOffersTab("Paused", pausedOffersList));

            var draftOffersList = CreateOffersList("DraftOffersList", ListViewSelectionMode.None);
            draftOffersList.ItemTemplate = new DataTemplate(new DraftOffersTemplate { root = this }.LoadDataTemplate);
            offersTabView.Items.Add(CreateOffersTab("Draft", draftOffersList));

            offersGrid.Children.Add(offersTabView);
            offersFrame.Content = offersGrid;
            mainGrid.Children.Add(offersFrame);

            var rootLayout = new AbsoluteLayout();
            rootLayout.Children.Add(mainGrid);

            // Loading overlay
            var loadingGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("BaseBackgroundDarkColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Opacity = 0.9,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(loadingGrid, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(loadingGrid, AbsoluteLayoutFlags.All);
            loadingGrid.SetBinding(IsVisibleProperty, "IsLoading");

            var busyIndicator = new SfBusyIndicator
            {
                Title = Translate("OnLoadingText"),
                AnimationType = AnimationTypes.Cupertino,
                EnableAnimation = true,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GetResource<Color>("AccentColor"),
                TitlePlacement = TitlePlacement.Bottom,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            busyIndicator.SetBinding(SfBusyIndicator.IsBusyProperty, "IsLoading");
            loadingGrid.Children.Add(busyIndicator);
            rootLayout.Children.Add(loadingGrid);

            Content = rootLayout;
        }

        /// <summary>
        /// All four lists bind IsRefreshing and RefreshCommand to the same view model properties,
        /// so pulling one list refreshes every list's spinner.
        /// </summary>
        private static Xamarin.Forms.ListView CreateOffersList(string itemsSourcePath, ListViewSelectionMode selectionMode)
        {
            var list = new Xamarin.Forms.ListView
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SelectionMode = selectionMode,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.Start,
                VerticalScrollBarVisibility = ScrollBarVisibility.Default
            };
            list.SetBinding(Xamarin.Forms.ListView.IsRefreshingProperty, "IsRefreshing");
            list.SetBinding(Xamarin.Forms.ListView.ItemsSourceProperty, itemsSourcePath);
            list.SetBinding(Xamarin.Forms.ListView.RefreshCommandProperty, "RefreshCommand");
            return list;
        }

        /// <summary>
        /// Tab titles are literal strings and are not translated, unlike the header.
        /// </summary>
        private static SfTabItem CreateOffersTab(string title, View content)
        {
            return new SfTabItem
            {
                Title = title,
                SelectionColor = GetResource<Color>("BaseTextDarkColor"),
                TitleFontSize = 10,
                Content = content
            };
        }

        private static string Translate(string key)
        {
            // ProvideValue is passed a null service provider, so this only works while
            // TranslateExtension ignores it.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            // Throws KeyNotFoundException if the key is missing from application resources, and
            // InvalidCastException if the type differs.
            return (T)Xamarin.Forms.Application.Current.Resources[key];
        }

    }
}
