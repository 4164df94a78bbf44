using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.OffersViews
{
    public partial class OffersMainPage : ContentPage
    {
        private sealed partial class OfferCellTemplate
        {
            /// <summary>
            /// Builds one offer card as a ViewCell. Each call creates a new view tree, so no view
            /// instance is shared between cells. The string bindings below resolve against the
            /// cell's BindingContext, which is the offer item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // =========== View Cell 
                var _v2 = new ViewCell();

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
                            // Row 0 is star-sized and holds the image and title block. Rows 1 and
                            // 2 are auto-sized to fit the divider line and the counters strip.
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

                // AspectFit keeps the whole image visible inside the 100-unit column, letterboxing
                // it rather than cropping it.
                var ItemImage = new Image()
                {
                    Aspect = Aspect.AspectFit,
                };
                // The path "ItemImage" must match a property on the bound item. If it doesn't, the
                // binding fails without throwing and the image stays empty.
                ItemImage.SetBinding(Image.SourceProperty, "ItemImage");

                // title 
                var TitleLabel = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, (Label)null),
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                // A dynamic resource lets the font follow the "SimiBoldFont" key if the
                // application resources change at runtime. If the key is not found, the platform
                // default font is used.
                TitleLabel.SetDynamicResource(Label.FontFamilyProperty, "SimiBoldFont");
                // Because of tail truncation, a long title stays on one line and doesn't push the
                // action row down.
                TitleLabel.SetBinding(Label.TextProperty, "Title");

                // The merchant id is bound by name, and its colour comes from the shared
                // "AccentColor" resource.
                var MerchantLabel = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, (Label)null),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                };
                // The label shows the string form of the bound "MerchantID" value.
                MerchantLabel.SetBinding(Label.TextProperty, "MerchantID");
                MerchantLabel.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                // The text is fixed and has no binding or gesture attached here; it only sits
                // beside the pause icon.
                var ActivateLabel = new Label()
                {
                    FontSize = 10,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "Activate",
                };
                // Uses the same dynamic-resource lookup as the title font, here with the
                // "ThinFont" key.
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
                // This sets row 1 inside TitleHolder, not MainHolder. TitleHolder declares no
                // RowDefinitions, so the grid adds rows on its own and places the title in row 0
                // above this action row.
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

                // Two columns: a fixed thumbnail column on the left and the title block filling
                // the rest.
                var TsHolder = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition()
                        {
                            // The 100-unit width fixes the thumbnail size on every card, whatever
                            // the title length.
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
                                // A margin of 3 keeps the gray rounded border clear of the column
                                // edges and of the title block.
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
                // Row 0 is also the default. It is set explicitly because the three MainHolder
                // children are told apart only by their attached row.
                Grid.SetRow(TsHolder, 0);

                // skim line 
                var SkimLine = new BoxView
                {
                    Margin = new Thickness(0, 2),
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                };
                // The divider colour tracks "AccentColor", like the merchant id and the counters.
                SkimLine.SetDynamicResource(BoxView.ColorProperty, "AccentColor");
                // The divider goes in auto row 1. HeightRequest 1 plus a margin of 2 above and
                // below gives a row of 5 units.
                Grid.SetRow(SkimLine, 1);

                // ========= info holder
                var ViewsCount = new Label()
                {
                    FontSize = 7,
                    Text = "1253",
                };
                // The number is fixed text with no binding, so every card shows the same value.
                ViewsCount.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                var RedeemedCount = new Label()
                {
                    FontSize = 7,
                    Text = "123",
                };
                // Same as the views counter: the text is fixed and tinted with the accent colour.
                RedeemedCount.SetDynamicResource(Label.TextColorProperty, "AccentColor");

                // No ColumnDefinitions are given, so the column indexes 0 to 3 used below make the
                // grid create four star columns of equal width.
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
                                // Views group: eye icon, caption, then the count label declared
                                // above.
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
                                        // AspectFit keeps the icon whole inside whatever size the
                                        // horizontal stack gives it.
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
                                // Redeemed group, the second of the four equal columns.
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
                                        // The caption next to this icon uses font size 6, one step
                                        // smaller than the others, and truncates at the tail.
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
                                // EndAndExpand pushes the Reports group towards the right edge of
                                // its column.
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
                                        // Reports is an icon and caption only, with no counter.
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
                                // Edit is the last column and is also end-aligned.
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
                                        // The image is loaded from a platform resource file by
                                        // name, so each platform project must include
                                        // "design.png".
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
                // The counters strip goes in auto row 2, below the divider.
                Grid.SetRow(InfoHolder, 2);

                // ====== set valuess 
                MainHolder.Children.Add(TsHolder);
                // The order of Add does not set position; the attached row values do.
                MainHolder.Children.Add(SkimLine);
                MainHolder.Children.Add(InfoHolder);

                // The outer Frame supplies the rounded white card and its 8 by 5 margin around the
                // grid.
                Holder.Content = MainHolder;

                // The cell shows the framed card as its only view.
                _v2.View = Holder;

                // Returned as object to fit the DataTemplate factory signature.
                return _v2;
            }
        }
    }
}
