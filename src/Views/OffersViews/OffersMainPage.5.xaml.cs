using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelviRia.Views.OffersViews
{
    public partial class OffersMainPage : ContentPage
    {
        /// <summary>
        /// Builds a fresh view tree on each call, so no views are shared between cells. The result
        /// is a ViewCell, typed as object to match a DataTemplate factory.
        /// </summary>
        private object LoadDataTemplate()
        {
            var itemImage = new Image
            {
                Aspect = Aspect.AspectFit
            };
            // Binding paths are plain strings resolved against each item's BindingContext. A
            // misspelt name shows nothing instead of failing.
            itemImage.SetBinding(Image.SourceProperty, "ItemImage");

            var imageFrame = new Frame
            {
                Margin = new Thickness(3),
                Padding = new Thickness(0),
                BorderColor = Color.Gray,
                CornerRadius = 6f,
                Content = itemImage
            };
            Grid.SetColumn(imageFrame, 0);

            var titleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontFamily = (string)FindStaticResource("SimiBoldFont"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "Title");

            var merchantLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = (Color)FindStaticResource("AccentColor"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(merchantLabel, 1);
            merchantLabel.SetBinding(Label.TextProperty, "MerchantID");

            var editLabel = new Label
            {
                FontSize = 10d,
                Text = "Edit"
            };

            var editImage = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = "design.png"
            };

            var editLayout = new StackLayout
            {
                Margin = new Thickness(10, 3),
                Padding = new Thickness(2),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 6d,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The label and icon only show a hint. No gesture recognizer is attached here, so
            // tapping them does nothing on its own.
            Grid.SetRow(editLayout, 2);
            editLayout.Children.Add(editLabel);
            editLayout.Children.Add(editImage);

            var detailsGrid = new Grid();
            Grid.SetColumn(detailsGrid, 1);
            detailsGrid.Children.Add(titleLabel);
            detailsGrid.Children.Add(merchantLabel);
            detailsGrid.Children.Add(editLayout);

            var contentGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                ColumnSpacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The picture gets a fixed 100-unit column and the details take all remaining width.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.Children.Add(imageFrame);
            contentGrid.Children.Add(detailsGrid);

            var cardFrame = new Frame
            {
                Margin = new Thickness(8, 5),
                Padding = new Thickness(2, 5),
                BackgroundColor = Color.White,
                BorderColor = Color.Transparent,
                CornerRadius = 12f,
                Content = contentGrid
            };

            return new ViewCell
            {
                View = cardFrame
            };
        }

        /// <summary>
        /// Looks up the page's own resources first, then the application's, so a page entry
        /// overrides an app-wide one with the same key. A key missing from both throws, which means
        /// a missing "SimiBoldFont" or "AccentColor" makes building every cell fail rather than
        /// fall back to a default.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
