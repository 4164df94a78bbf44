/*
 * View model with no bindable properties or commands; its constructor does nothing.
 */
using Prism.Mvvm;

namespace MelviRia.ViewModels
{
    public class AboutUsPageViewModel : BindableBase
    {
        public AboutUsPageViewModel()
        {
        }
    }
}
