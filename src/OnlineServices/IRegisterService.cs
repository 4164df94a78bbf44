using System.Threading.Tasks;
using MelviRia.DTOs;
using Refit;

namespace MelviRia.OnlineServices
{
    public interface IRegisterService
    {
        /// <summary>Result: the merchant whose mail and password match, else null.</summary>
        [Post("/api/Register/MerchantLogin")]
        Task<Metadata<MerchantDTO>> MerchantLogin([Body] LoginDTO login);

        [Post("/api/Register/MerchantChangePassword")]
        Task<Metadata<bool>> MerchantChangePassword([Body] ChangePasswordDTO changePassword);
    }
}
