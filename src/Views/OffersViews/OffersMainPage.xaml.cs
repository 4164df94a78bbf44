/*
 * Builds the offers screen entirely in code: a header with a back tap, a banner, and a four-tab
 * view of active, pending, paused and draft offers, under a full-page loading overlay. Every
 * binding is a property path on the view model that Prism autowiring supplies as BindingContext:
 * the list sources, the shared refresh state and command, active-list selection, the loading flag
 * and the back command. Each tab's ListView gets a DataTemplate whose factory is a nested template
 * class that builds a fresh ViewCell card on every call. Each template instance holds the page as
 * root. The active template reads the page's activeOffersUIList through it, and the pending and
 * draft templates look up resources on the page.
 */
using MelviRia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using MelviRia.ViewModels;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using MelviRia.Helpers;
using Prism.Mvvm;
using Syncfusion.SfBusyIndicator.XForms;
using Application = Xamarin.Forms.Application;

namespace MelviRia.Views.OffersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersMainPage : ContentPage
    {
        /// <summary>
        /// Kept as a field so the active-offer cards can use this list as the source of their
        /// delete binding. It must be assigned before any active cell is built, because
        /// LoadDataTemplate reads it each time it runs.
        /// </summary>
        private Xamarin.Forms.ListView activeOffersUIList;

        /// <summary>
        /// Builds the tree first, then applies the iOS status bar settings. Those settings
        /// therefore come after the values written inside InitializeComponent.
        /// </summary>
        public OffersMainPage()
        {
            InitializeComponent();

            //iOS Status bar color fix
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetPreferredStatusBarUpdateAnimation(UIStatusBarAnimation.Fade);
            // These two calls run after InitializeComponent, so the Fade set on the line above
            // replaces the Slide animation set there. The hidden mode stays False, as it was
            // already set.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetPrefersStatusBarHidden(StatusBarHiddenMode.False);
        }

        /// <summary>
        /// Builds the whole tree by hand. An AbsoluteLayout holds the content grid and, added
        /// second so it draws on top, the loading overlay; both use proportional bounds (0,0,1,1)
        /// to fill the page, and the overlay shows only while IsLoading is true. The inner offers
        /// grid splits its rows 0.4* to 1*, so in a 700-unit frame the banner gets 200 and the tabs
        /// 500. Only the active list allows selection, two-way bound to SelectedFromActive; the
        /// other three use SelectionMode None.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Entry.AdjustsFontSizeToFitWidthProperty, true);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.PreferredStatusBarUpdateAnimationProperty, UIStatusBarAnimation.Slide);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.PrefersStatusBarHiddenProperty, StatusBarHiddenMode.False);
            ViewModelLocator.SetAutowireViewModel(this, true);
            this.SetBinding(FlowDirectionProperty, "AppFlowDirection");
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
        /// Creates one tab's list. Every list binds the same IsRefreshing and RefreshCommand paths,
        /// so a pull on any tab runs the one command and the refresh flag drives the spinner on all
        /// four lists at once.
        /// </summary>
        private static Xamarin.Forms.ListView CreateOffersList(string itemsSourcePath, ListViewSelectionMode selectionMode)
        {
            // HasUnevenRows lets each row take the height of its card, because the templates set
            // no fixed row height. Separators are hidden because each card draws its own frame and
            // margin.
            var list = new Xamarin.Forms.ListView
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SelectionMode = selectionMode,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.Start,
                VerticalScrollBarVisibility = ScrollBarVisibility.Default
            };
            // Bound without an explicit mode, so the ListView's own default for IsRefreshing
            // applies; the view model clears the spinner by setting this property back to false.
            list.SetBinding(Xamarin.Forms.ListView.IsRefreshingProperty, "IsRefreshing");
            // The path is the caller's collection name on the view model, for example
            // "PendingOffersList". A Xamarin.Forms binding to a missing property does not throw;
            // the list simply stays empty.
            list.SetBinding(Xamarin.Forms.ListView.ItemsSourceProperty, itemsSourcePath);
            // Pull-to-refresh is enabled above, so this command runs whenever the user pulls any
            // of the lists.
            list.SetBinding(Xamarin.Forms.ListView.RefreshCommandProperty, "RefreshCommand");
            // The caller still has to set ItemTemplate and wrap the list in a tab; this method
            // sets neither.
            return list;
        }

        /// <summary>
        /// Wraps a list in a tab item. The selection colour comes from the application's resources
        /// through GetResource, so a missing "BaseTextDarkColor" key fails here at build time.
        /// </summary>
        private static SfTabItem CreateOffersTab(string title, View content)
        {
            // Titles arrive as literal strings from the caller; only the header text and the busy
            // title go through Translate.
            return new SfTabItem
            {
                Title = title,
                SelectionColor = GetResource<Color>("BaseTextDarkColor"),
                TitleFontSize = 10,
                Content = content
            };
        }

        /// <summary>
        /// Runs the translation markup extension directly instead of from XAML, passing no service
        /// provider.
        /// </summary>
        private static string Translate(string key)
        {
            // The result is cast to string. Any other non-null object returned by ProvideValue
            // throws InvalidCastException, while a null result passes through unchanged.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Reads only the application's resource dictionary, never the page's own Resources, unlike
        /// FindStaticResource in the pending template.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            // Both the lookup and the cast can fail. The dictionary indexer throws for an unknown
            // key, and casting a boxed Color or Style to any other T throws InvalidCastException.
            // If Application.Current is still null, this line throws NullReferenceException.
            return (T)Xamarin.Forms.Application.Current.Resources[key];
        }

        /// <summary>
        /// The active coupon card, whose Delete runs the list's DeleteCouponCommand.
        /// </summary>
        private sealed class ActiveOffersTemplate
        {
            /// <summary>
            /// Set through the object initializer in InitializeComponent. LoadDataTemplate reads
            /// root.activeOffersUIList from it, so it must be non-null before the list builds its
            /// first cell.
            /// </summary>
            internal OffersMainPage root;

            /// <summary>
            /// Serves as the DataTemplate's factory. The ListView calls it for each cell it
            /// creates, so every call builds a new, unshared set of views bound to that row's
            /// offer.
            /// </summary>
            internal object LoadDataTemplate()
            {
                {
                    // Three rows: the star row holds the image and details, the first Auto row
                    // holds a 1-unit divider, and the second Auto row holds the info bar, so the
                    // card grows with its content.
                    Grid main = new Grid { ColumnSpacing = 0, VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(0),
                        Padding = new Thickness(0),
                        RowSpacing = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions = {
                           new RowDefinition { Height = GridLength.Star},
                           new RowDefinition { Height = GridLength.Auto},
                           new RowDefinition { Height = GridLength.Auto}
                           }};

                    // The image column is fixed at 100 units and the details take the rest. A row
                    // 360 units wide, minus padding, leaves the details about 260.
                    Grid contentGrid = new Grid { VerticalOptions = LayoutOptions.Start,
                        ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(100)},
                        new ColumnDefinition { Width = GridLength.Star},
                    }};

                    // The source is bound per row, so an offer whose ItemImage is null shows an
                    // empty frame rather than failing.
                    Image itemImage = new Image { Aspect = Aspect.AspectFit };
                    itemImage.SetBinding(Image.SourceProperty, "ItemImage");

                    // The gray border and 6-unit corner radius frame the image; padding 0 keeps
                    // the image flush with that border.
                    Frame imageFrame = new Frame { Padding = new Thickness(0),  BorderColor = Color.Gray,  CornerRadius = 6,  Margin = new Thickness(3),
                        Content = itemImage
                    };

                    // Children.Add(view, left, top) takes column then row, so this places the
                    // framed image at column 0, row 0.
                    contentGrid.Children.Add(imageFrame, 0, 0);

                    // No row definitions are declared; children are placed by index at rows 0 and
                    // 1.
                    Grid detailsGrid = new Grid();

                    // The font resource is cast to OnPlatform<string>, and its implicit conversion
                    // to string then yields the current platform's font. A resource of any other
                    // type throws here, at cell creation time.
                    Label title = new Label {
                            FontAttributes = FontAttributes.Bold,
                            FontFamily = (OnPlatform<string>)Application.Current.Resources["SimiBoldFont"],
                            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                            HorizontalOptions = LayoutOptions.Start,
                            HorizontalTextAlignment = TextAlignment.Start,
                            LineBreakMode = LineBreakMode.TailTruncation,
                            TextColor = Color.Black,
                            VerticalOptions = LayoutOptions.Center,
                            VerticalTextAlignment = TextAlignment.Center };
                    // Binds to the row's offer, not the page's view model, because the cell's
                    // BindingContext is its list item.
                    title.SetBinding(Label.TextProperty, "Title");

                    // The title goes in row 0; tail truncation keeps long titles on one line in
                    // the star column.
                    detailsGrid.Children.Add(title, 0, 0);

                    // The Color is unboxed straight from the application's resources, so the
                    // "AccentColor" entry must be a Color.
                    Label merchantId = new Label {
                            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                            FontAttributes = FontAttributes.Bold,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            TextColor = (Color)Application.Current.Resources["AccentColor"],
                            VerticalOptions = LayoutOptions.CenterAndExpand };
                    // MerchantID is bound on the row item, alongside Title and ItemImage.
                    merchantId.SetBinding(Label.TextProperty, "MerchantID");

                    // Row 1 pairs the merchant id with a nested horizontal stack that holds the
                    // "Activate" label and the play icon.
                    detailsGrid.Children.Add(new StackLayout {
                            Margin = new Thickness(0,5),
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 9,
                            VerticalOptions = LayoutOptions.Center,
                            Children = {
                                merchantId,
                                new StackLayout {  Margin = new Thickness(12, 0),
                                     HorizontalOptions = LayoutOptions.StartAndExpand,
                                     Orientation = StackOrientation.Horizontal,
                                     Spacing = 3,
                                     VerticalOptions = LayoutOptions.CenterAndExpand,
                                     Children =
                                        { new Label {VerticalTextAlignment = TextAlignment.Center,
                                             FontSize = 10,
                                             FontFamily = (OnPlatform<string>)Application.Current.Resources["ThinFont"],
                                            Text="Activate",
                                           VerticalOptions = LayoutOptions.Center },
                                          new Image {  Aspect = Aspect.AspectFit,
                                                Source = "playbutton.png"} } }
                             }
                         }, 0, 1);

                    // The details grid fills column 1, the star column beside the 100-unit image.
                    contentGrid.Children.Add(detailsGrid, 1, 0);


                    // Added with no position, so it takes row 0, column 0 of the card: the star
                    // row.
                    main.Children.Add(contentGrid);

                    // HeightRequest 1 with FillAndExpand draws a full-width accent line.
                    BoxView boxView = new BoxView { Margin = new Thickness(0,2), HeightRequest = 1, Color = (Color)Application.Current.Resources["AccentColor"],  HorizontalOptions = LayoutOptions.FillAndExpand,  VerticalOptions = LayoutOptions.Center };

                    // The divider takes row 1, the first Auto row.
                    main.Children.Add(boxView, 0, 1);

                    // No column definitions are declared. The four stat stacks are placed at
                    // columns 0 to 3, and the 2-unit ColumnSpacing separates them.
                    Grid infoGrid = new Grid {
                        Margin = new Thickness(20,8),
                        Padding = new Thickness(0),
                        ColumnSpacing = 2,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        RowSpacing = 0,
                        VerticalOptions = LayoutOptions.Start};

                    // Column 0 shows the views stat: an eye icon, a caption and an accent-coloured
                    // count.
                    infoGrid.Children.Add(new StackLayout {
                        Margin = new Thickness(0),
                        Padding = new Thickness(2),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 3,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = {
                            new Image {  Aspect = Aspect.AspectFit,
                                                Source = "eye.png"},
                            new Label {
                                            FontSize = 7,
                                            Text = "Views"},
                            new Label {
                                            FontSize = 7, Text = "1253",TextColor= (Color)Application.Current.Resources["AccentColor"]}}}, 0, 0);

                    // Column 1 shows the redeemed stat; its caption uses a 6-point font with tail
                    // truncation so it fits the narrow column.
                    infoGrid.Children.Add(new StackLayout {
                        Margin = new Thickness(0),
                        Padding = new Thickness(2),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 3,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = {
                        new Image {  Aspect = Aspect.AspectFit,
                                                Source = "tag.png"},
                        new Label {
                                            FontSize = 6,
                                            LineBreakMode = LineBreakMode.TailTruncation,
                                            Text = "Redeemmed"},
                        new Label {
                                            FontSize = 7,
                                            Text = "123",TextColor= (Color)Application.Current.Resources["AccentColor"]}}}, 1, 0);

                    // Column 2, the reports entry, carries an icon and caption but no count and no
                    // gesture.
                    infoGrid.Children.Add(new StackLayout {
                        Margin = new Thickness(0),
                        Padding = new Thickness(2),
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 3,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = {
                            new Image {  Aspect = Aspect.AspectFit,
                                                Source = "barchart.png"},
                            new Label {
                                            FontSize = 7,
                                            Text = "Reports"}}}, 2, 0);

                    // A new recognizer is created per cell. No CommandParameter is bound, so the
                    // command runs with a null parameter.
                    TapGestureRecognizer deleteTap = new TapGestureRecognizer();
                    // The source is the list itself, so the path reads the command from the list's
                    // BindingContext rather than from the row's offer. Without the source,
                    // "DeleteCouponCommand" would be looked up on the offer item.
                    deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteCouponCommand", source: root.activeOffersUIList));

                    // Column 3 is the only stack in this card that has a gesture recognizer, so
                    // taps on the views, redeemed or reports stacks do nothing.
                    infoGrid.Children.Add(new StackLayout {
                        Margin = new Thickness(0),
                        Padding = new Thickness(2),
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 3,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        GestureRecognizers = { deleteTap },
                       Children = {
                            new Image {  Aspect = Aspect.AspectFit,
                                                Source = "design.png"},

                            new Label {
                                            FontSize = 7,
                                            Text = "Delete"}}}, 3, 0);


                     // The info bar takes row 2, the last Auto row of the card.
                     main.Children.Add(infoGrid, 0, 2);

                    // ListView item templates must produce a Cell. The ViewCell wraps the card in
                    // a white Frame whose 8,5 margin leaves gaps between rows, since separators
                    // are hidden.
                    return new ViewCell
                    {
                        View = new Frame { Margin = new Thickness(8, 5), Padding = new Thickness(2), BackgroundColor = Color.White, BorderColor= Color.Transparent, CornerRadius = 12, VerticalOptions = LayoutOptions.Start,
                            Content = main
                        }
                    };
                }
            }
        }

        /// <summary>
        /// The pending coupon card, with its Edit hint; draft coupons show the same card.
        /// </summary>
        private class PendingOffersTemplate
        {
            /// <summary>
            /// Set through the object initializer. FindStaticResource reads root.Resources, so a
            /// null root throws NullReferenceException when the first cell is built.
            /// </summary>
            internal OffersMainPage root;

            /// <summary>
            /// Builds a shorter card than the active one: image and details only, with no divider
            /// and no info bar. The Edit hint in row 2 has no gesture attached.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // As in the active card, ItemImage is bound per row.
                var itemImage = new Image
                {
                    Aspect = Aspect.AspectFit
                };
                // The binding targets the row's offer, because the cell's BindingContext is the
                // list item.
                itemImage.SetBinding(Image.SourceProperty, "ItemImage");

                // The same frame as the active card: a 3-unit margin, a gray border and a 6-unit
                // corner.
                var imageFrame = new Frame
                {
                    Margin = new Thickness(3),
                    Padding = new Thickness(0),
                    BorderColor = Color.Gray,
                    CornerRadius = 6f,
                    Content = itemImage
                };
                // Attached properties are set before the view is added; plain Children.Add then
                // keeps the column set here.
                Grid.SetColumn(imageFrame, 0);

                // The font is resolved through FindStaticResource, so a "SimiBoldFont" on the page
                // overrides the application's.
                var titleLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = (OnPlatform<string>)FindStaticResource("SimiBoldFont"),
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The title goes in row 0 of the details grid.
                Grid.SetRow(titleLabel, 0);
                // Binds to the offer's Title, just like the active card.
                titleLabel.SetBinding(Label.TextProperty, "Title");

                // The colour is unboxed, so whichever dictionary supplies "AccentColor" must hold
                // a Color.
                var merchantLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = (Color)FindStaticResource("AccentColor"),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The merchant id goes in row 1, beneath the title.
                Grid.SetRow(merchantLabel, 1);
                // Binds to the offer's MerchantID.
                merchantLabel.SetBinding(Label.TextProperty, "MerchantID");

                // The caption is literal text, not run through Translate.
                var editLabel = new Label
                {
                    FontSize = 10d,
                    Text = "Edit"
                };

                // The edit icon reuses design.png, the same image the active card shows beside
                // Delete.
                var editImage = new Image
                {
                    Aspect = Aspect.AspectFit,
                    Source = "design.png"
                };

                // EndAndExpand pushes the Edit hint toward the trailing edge of the details
                // column.
                var editLayout = new StackLayout
                {
                    Margin = new Thickness(10, 3),
                    Padding = new Thickness(2),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 6d,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The Edit hint goes in row 2 of the details grid.
                Grid.SetRow(editLayout, 2);
                // The label is added before the image, so the text comes first in the horizontal
                // stack.
                editLayout.Children.Add(editLabel);
                // The icon follows the label within the hint.
                editLayout.Children.Add(editImage);

                // Rows come only from the Grid.SetRow values set above (0, 1 and 2); no
                // definitions are declared.
                var detailsGrid = new Grid();
                // The details grid goes in column 1, beside the image.
                Grid.SetColumn(detailsGrid, 1);
                detailsGrid.Children.Add(titleLabel);
                detailsGrid.Children.Add(merchantLabel);
                detailsGrid.Children.Add(editLayout);

                // The outer grid has zero spacing so the image frame and the details sit flush
                // against each other.
                var contentGrid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0d,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The same column split as the active card: a fixed 100 units for the image.
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                // The details take the remaining width.
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Column 0 comes from the Grid.SetColumn call on the frame.
                contentGrid.Children.Add(imageFrame);
                // Column 1 comes from the Grid.SetColumn call on the details grid.
                contentGrid.Children.Add(detailsGrid);

                // Vertical padding of 5 replaces the divider and info bar that give the active
                // card its bottom spacing.
                var cardFrame = new Frame
                {
                    Margin = new Thickness(8, 5),
                    Padding = new Thickness(2, 5),
                    BackgroundColor = Color.White,
                    BorderColor = Color.Transparent,
                    CornerRadius = 12f,
                    Content = contentGrid
                };

                // The cell's only child is the card frame.
                return new ViewCell
                {
                    View = cardFrame
                };
            }

            /// <summary>
            /// Looks up resources the way a StaticResource lookup scoped to this page would: the
            /// page's dictionary first, then the application's. If neither has the key, it throws
            /// KeyNotFoundException naming the key, instead of returning null.
            /// </summary>
            private object FindStaticResource(string key)
            {
                // A page-level entry wins over an application entry with the same key.
                if (root.Resources.TryGetValue(key, out object value))
                    return value;
                // Checking Application.Current for null lets the lookup reach the throw below,
                // with its message, instead of a NullReferenceException.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                // Thrown while the cell is being built, so a missing key stops the list from
                // rendering any row.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }

        /// <summary>
        /// Adds nothing to its base. LoadDataTemplate and FindStaticResource are inherited as they
        /// are, and InitializeComponent sets the inherited root field.
        /// </summary>
        private sealed class DraftOffersTemplate : PendingOffersTemplate
        {
        }

        private sealed class PausedOffersTemplate
        {
            internal OffersMainPage root;

            /// <summary>
            /// Builds a card with the active card's layout, with a pause icon in place of play and
            /// an Edit entry in place of Delete. Fonts and accent colours come from
            /// SetDynamicResource, so they follow later changes to those resources, and a missing
            /// key leaves the default value instead of throwing.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // =========== View Cell 
                var viewCell = new ViewCell();

                // =========== holder 
                var Holder = new Frame
                {
                    Margin = new Thickness(8, 5),
                    Padding = new Thickness(2),
                    BackgroundColor = Color.White,
                    BorderColor = Color.Transparent,
                    CornerRadius = 12,
                    VerticalOptions = LayoutOptions.Start,

                };

                // =========== main holder 
                var MainHolder = new Grid()
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.Start,
                    RowDefinitions =
                    {
                        new RowDefinition()
                        {
                            // GridLengthTypeConverter parses "*" as one star, and "auto" below as
                            // Auto. The resulting rows match the Star, Auto, Auto rows that the
                            // active card builds directly.
                            Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*"),
                        },
                        new RowDefinition()
                        {
                            Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto"),
                        },
                        new RowDefinition()
                        {
                            Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto"),
                        },
                    }

                };

                // Bound per row to ItemImage, like the other cards.
                var ItemImage = new Image()
                {
                    Aspect = Aspect.AspectFit,
                };
                // The binding targets the row's offer.
                ItemImage.SetBinding(Image.SourceProperty, "ItemImage");

                // title 
                var TitleLabel = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                // Font family and text come from two separate mechanisms: the font tracks the
                // resource, and the text is bound to the item.
                TitleLabel.SetDynamicResource(Label.FontFamilyProperty, "SimiBoldFont");
                // Binds to the offer's Title.
                TitleLabel.SetBinding(Label.TextProperty, "Title");

                // No TextColor is set here; the line below supplies it dynamically.
                var MerchantLabel = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                };
                // Binds to the offer's MerchantID.
                MerchantLabel.SetBinding(Label.TextProperty, "MerchantID");
                // Tracks "AccentColor", so replacing that resource while the page is showing
                // recolours existing cells.
                MerchantLabel.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                // The label's font is attached through a dynamic resource below, not in this
                // initializer.
                var ActivateLabel = new Label()
                {
                    FontSize = 10,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "Activate",
                };
                // A missing "ThinFont" leaves the platform default font on this label.
                ActivateLabel.SetDynamicResource(Label.FontFamilyProperty, "ThinFont");

                // action holder
                var ActionHolder = new StackLayout
                {
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 9,
                    VerticalOptions = LayoutOptions.Start,
                    Children =
                    {
                        MerchantLabel,

                        new StackLayout
                        {
                            Margin = new Thickness(12, 0),
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 3,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Children =
                            {
                                ActivateLabel,

                                new Image()
                                {
                                    Aspect = Aspect.AspectFit,
                                    Source = ImageSource.FromFile("pauseicon.png"),
                                }
                            }
                        },
                    }
                };
                // ActionHolder goes in row 1 of TitleHolder. TitleLabel has no row set, so it
                // stays in row 0.
                Grid.SetRow(ActionHolder, 1);

                // title name 
                var TitleHolder = new Grid
                {
                    Children =
                    {
                        TitleLabel,
                        ActionHolder,
                    }
                };

                // The image and details grid: column 0 is 100 units, column 1 takes the rest.
                var TsHolder = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition()
                        {
                            // Parses to an absolute width of 100, the same as new GridLength(100)
                            // in the other cards.
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100"),
                        },
                        new ColumnDefinition()
                        {
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*"),
                        }

                    },
                    Children =
                    {
                        // image holder 
                        {
                            new Frame
                            {
                                // The same image frame as the other cards.
                                Margin = new Thickness(3),
                                Padding = new Thickness(0),
                                BorderColor = Color.Gray,
                                CornerRadius = 6,
                                Content = ItemImage,
                            },
                            0, 0
                        },

                        { TitleHolder, 1, 0 },
                    }
                };
                // The image and details row goes in row 0, the star row of MainHolder.
                Grid.SetRow(TsHolder, 0);

                // skim line 
                var SkimLine = new BoxView
                {
                    Margin = new Thickness(0, 2),
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                };
                // The divider colour follows the "AccentColor" resource.
                SkimLine.SetDynamicResource(BoxView.ColorProperty, "AccentColor");
                // The divider takes row 1, the first Auto row.
                Grid.SetRow(SkimLine, 1);

                // ========= info holder
                var ViewsCount = new Label()
                {
                    FontSize = 7,
                    Text = "1253",
                };
                // The count colour is set dynamically; the count text is literal.
                ViewsCount.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                var RedeemedCount = new Label()
                {
                    FontSize = 7,
                    Text = "123",
                };
                // The same dynamic accent colour as the views count.
                RedeemedCount.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                // As in the active card, there are no column definitions; the four stacks take
                // columns 0 to 3.
                var InfoHolder = new Grid
                {
                    Margin = new Thickness(20, 8),
                    Padding = new Thickness(0),
                    ColumnSpacing = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.Start,
                    Children =
                    {
                        {
                            new StackLayout()
                            {
                                // Column 0 shows the views stat.
                                Margin = new Thickness(0),
                                Padding = new Thickness(2),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 3,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Children =
                                {
                                    new Image()
                                    {
                                        // ImageSource.FromFile names the same file that the active
                                        // card assigns as a plain string.
                                        Aspect = Aspect.AspectFit,
                                        Source = ImageSource.FromFile("eye.png"),
                                    },
                                    new Label()
                                    {
                                        FontSize = 7,
                                        Text = "Views",
                                    },
                                    ViewsCount,
                                }
                            },
                            0, 0
                        },
                        {
                            new StackLayout()
                            {
                                // Column 1 shows the redeemed stat.
                                Margin = new Thickness(0),
                                Padding = new Thickness(2),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 3,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Children =
                                {
                                    new Image()
                                    {
                                        // The tag icon matches the active card's.
                                        Aspect = Aspect.AspectFit,
                                        Source = ImageSource.FromFile("tag.png"),
                                    },
                                    new Label()
                                    {
                                        FontSize = 6,
                                        LineBreakMode = LineBreakMode.TailTruncation,
                                        Text = "Redeemmed",
                                    },
                                    RedeemedCount,
                                }
                            },
                            1, 0
                        },
                        {
                            new StackLayout()
                            {
                                // Column 2 holds the reports entry.
                                Margin = new Thickness(0),
                                Padding = new Thickness(2),
                                HorizontalOptions = LayoutOptions.EndAndExpand,
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 3,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Children =
                                {
                                    new Image()
                                    {
                                        // The bar-chart icon.
                                        Aspect = Aspect.AspectFit,
                                        Source = ImageSource.FromFile("barchart.png"),
                                    },
                                    new Label()
                                    {
                                        FontSize = 7,
                                        Text = "Reports",
                                    },
                                }
                            },
                            2, 0
                        },
                        {
                            new StackLayout()
                            {
                                // Column 3 shows an Edit entry with no gesture recognizer, where
                                // the active card has its Delete tap.
                                Margin = new Thickness(0),
                                Padding = new Thickness(2),
                                HorizontalOptions = LayoutOptions.EndAndExpand,
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 3,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Children =
                                {
                                    new Image()
                                    {
                                        // The same design.png icon the pending card uses beside
                                        // Edit.
                                        Aspect = Aspect.AspectFit,
                                        Source = ImageSource.FromFile("design.png"),
                                    },
                                    new Label()
                                    {
                                        FontSize = 7,
                                        Text = "Edit",
                                    },
                                }
                            },
                            3, 0
                        },
                    }
                }; // info holder
                // The info bar takes row 2, the last Auto row.
                Grid.SetRow(InfoHolder, 2);

                // ====== set valuess 
                MainHolder.Children.Add(TsHolder);
                // Each child's row was set beforehand, so the order of these Add calls only sets
                // drawing order, not placement.
                MainHolder.Children.Add(SkimLine);
                // The info bar is added last.
                MainHolder.Children.Add(InfoHolder);

                // The Frame holds the whole grid as its content.
                Holder.Content = MainHolder;

                // The cell's view is the framed card.
                viewCell.View = Holder;

                // Returns a new cell for each call; no views are shared between rows.
                return viewCell;
            }
        }
    }
}
