using Prism.Navigation;
using Prism.Services;
using System.Windows.Input;

namespace MelviRia.ViewModels
{
    /// <summary>
    /// The error pages (authentication, login, general): Retry closes the error page.
    /// </summary>
    public class ErrorPageViewModel : ViewModelBase
    {
        public ICommand RetryCommand { get; set; }

        public ErrorPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService) : base(navigationService, pageDialogService)
        {
            RetryCommand = GoBackCommand;
        }
    }
}
