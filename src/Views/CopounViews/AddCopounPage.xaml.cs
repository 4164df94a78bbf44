/*
 * Code-behind that passes an offer-category picker's OK and Cancel buttons to the page's view
 * model; both handlers run ShowOfferCategoryCommand, and only OK first stores the picked item.
 */
using MelviRia.ViewModels;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace MelviRia.Views.CopounViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCopounPage : ContentPage
    {
        public AddCopounPage() => InitializeComponent();

        private void OfferCategoryPicker_CancelButtonClicked(object sender,
            SelectionChangedEventArgs e)
        {
            // Requires BindingContext to be an AddCopounPageViewModel, since a null result from as
            // makes the next call throw.
            var viewmodel = BindingContext as AddCopounPageViewModel;
            viewmodel.ShowOfferCategoryCommand.Execute(null);
        }

        private void OfferCategoryPicker_OkButtonClicked(object sender,
                                                   SelectionChangedEventArgs e)
        {
            SfPicker picker = sender as SfPicker;
            var viewmodel = BindingContext as AddCopounPageViewModel;

            // Set before the command runs so it sees the new category; a non-string selection
            // stores null.
            viewmodel.SelectedCategory = picker.SelectedItem as string;
            viewmodel.ShowOfferCategoryCommand.Execute(null);
        }
    }
}
