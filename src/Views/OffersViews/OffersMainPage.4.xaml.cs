using Xamarin.Forms;

namespace MelviRia.Views.OffersViews
{
    public partial class OffersMainPage : ContentPage
    {
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs once for each cell the list creates, so every card gets its own
            // controls, and the string paths bind against that row's offer. A list template must
            // return a Cell, which is why the card ends up in a ViewCell.
            return new DataTemplate(() =>
            {
                // Row 0 takes the remaining height for the picture and details. Rows 1 and 2 size
                // to the divider and the stats row.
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

                Grid grid = new Grid { VerticalOptions = LayoutOptions.Start,
                    ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(100)},
                    new ColumnDefinition { Width = GridLength.Star},
                }};

                Image itemImage = new Image { Aspect = Aspect.AspectFit };
                // These are string paths, so renaming the offer properties breaks them only at run
                // time, and silently.
                itemImage.SetBinding(Image.SourceProperty, "ItemImage");

                Frame image = new Frame { Padding = new Thickness(0),  BorderColor = Color.Gray,  CornerRadius = 6,  Margin = new Thickness(3),
                    Content = itemImage
                };

                grid.Children.Add(image, 0, 0);

                Grid grid1 = new Grid();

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
                // Tail truncation keeps a long title on one line inside the star column.
                title.SetBinding(Label.TextProperty, "Title");

                grid1.Children.Add(title, 0, 0);

                Label merchantId = new Label {
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        TextColor = (OnPlatform<Color>)Application.Current.Resources["AccentColor"],
                        VerticalOptions = LayoutOptions.CenterAndExpand };
                merchantId.SetBinding(Label.TextProperty, "MerchantID");

                grid1.Children.Add(new StackLayout {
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

                // The details stack sits beside the picture in row 0 of the inner grid.
                grid.Children.Add(grid1, 1, 0);


                // With no position given, this goes into row 0, column 0 of the card.
                main.Children.Add(grid);

                // This is a one-unit accent rule between the offer content and the stats row.
                BoxView boxView = new BoxView { Margin = new Thickness(0,2), HeightRequest = 1, Color = (OnPlatform<Color>)Application.Current.Resources["AccentColor"],  HorizontalOptions = LayoutOptions.FillAndExpand,  VerticalOptions = LayoutOptions.Center };

                main.Children.Add(boxView, 0, 1);

                // No column definitions are given, so the four stacks added at columns 0–3 are
                // laid out side by side by the grid.
                Grid grid2 = new Grid {
                    Margin = new Thickness(20,8),
                    Padding = new Thickness(0),
                    ColumnSpacing = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.Start};

                grid2.Children.Add(new StackLayout {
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
                                        FontSize = 7, Text = "1253",TextColor= (OnPlatform<Color>)Application.Current.Resources["AccentColor"]}}}, 0, 0);

                grid2.Children.Add(new StackLayout {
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
                                        Text = "123",TextColor= (OnPlatform<Color>)Application.Current.Resources["AccentColor"]}}}, 1, 0);

                grid2.Children.Add(new StackLayout {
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

                // The recognizer is attached to the whole stack, so tapping either the icon or the
                // label fires the command.
                TapGestureRecognizer editTap = new TapGestureRecognizer();
                // The source is the list itself, so the path reads the command from the list's
                // BindingContext rather than from the row's offer. Without the source,
                // "EditCouponCommand" would be looked up on the offer item.
                editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.EditCouponCommand", source: activeOffersUIList));

                grid2.Children.Add(new StackLayout {
                    Margin = new Thickness(0),
                    Padding = new Thickness(2),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 3,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    GestureRecognizers = { editTap },
                   Children = {
                        new Image {  Aspect = Aspect.AspectFit,
                                            Source = "design.png"},

                        new Label {
                                        FontSize = 7,
                                        Text = "Delete"}}}, 3, 0);


                 main.Children.Add(grid2, 0, 2);

                // The 8/5 margin sets the horizontal and vertical gap between cards. The white
                // frame with radius 12 gives each card its rounded background.
                return new ViewCell
                {
                    View = new Frame { Margin = new Thickness(8, 5), Padding = new Thickness(2), BackgroundColor = Color.White, BorderColor= Color.Transparent, CornerRadius = 12, VerticalOptions = LayoutOptions.Start,
                        Content = main
                    }
                };
            });
        }
    }
}
