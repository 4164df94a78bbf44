// Stand-in for Prism.Forms (not served by this registry): Prism.Services, alerts shown through the
// page the user sees.
using System.Threading.Tasks;
using Prism.Common;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    public class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return PageUtilities.GetCurrentPage(Application.Current.MainPage).DisplayAlert(title, message, cancelButton);
        }
    }
}
