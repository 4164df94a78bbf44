// Stand-in for Syncfusion.SfBusyIndicator.XForms (not served by this registry): a plain view that
// holds what the pages set; IsBusy is bound to the view model's loading flag.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationTypes
    {
        SingleCircle, Cupertino
    }

    public enum TitlePlacement
    {
        Top, Bottom
    }

    public class SfBusyIndicator : View
    {
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SfBusyIndicator), false);

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public AnimationTypes AnimationType { get; set; }

        public bool EnableAnimation { get; set; }

        public Color TextColor { get; set; }

        public string Title { get; set; }

        public TitlePlacement TitlePlacement { get; set; }
    }
}
