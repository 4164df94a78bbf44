// Stand-in for Syncfusion.SfTabView.XForms (not served by this registry): a plain layout that
// holds every tab as a child, so the tabs' bindings reach the page's view model.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public enum TabHeaderPosition
    {
        Top, Bottom
    }

    public enum SelectionIndicatorPosition
    {
        Top, Bottom
    }

    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; }

        public SelectionIndicatorPosition Position { get; set; }

        public double StrokeThickness { get; set; }
    }

    public class SfTabItem : ContentView
    {
        public string Title { get; set; }

        public Color SelectionColor { get; set; }

        public double TitleFontSize { get; set; }
    }

    [ContentProperty(nameof(Items))]
    public class SfTabView : StackLayout
    {
        public SfTabView()
        {
            // Added tabs stack and all show at once with no header strip, unlike Syncfusion's tab
            // view, which shows only the selected tab below its headers.
            Items.CollectionChanged += (sender, e) =>
            {
                foreach (SfTabItem item in e.NewItems)
                    Children.Add(item);
            };
        }

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();

        public Color TabHeaderBackgroundColor { get; set; }

        public TabHeaderPosition TabHeaderPosition { get; set; }

        public double TabHeight { get; set; }

        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; }
    }
}
