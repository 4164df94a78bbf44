using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// The coupon's terms, the wizard's third step: moves on to the preview.
    /// </summary>
    public class AddCopounTermsPageViewModel : ViewModelBase
    {
        public ICommand GoToAddCopounPreviewPageCommand { get; set; }

        public AddCopounTermsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            GoToAddCopounPreviewPageCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("AddCopounPreviewPage"));
        }
    }
}
