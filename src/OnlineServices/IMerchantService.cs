/*
 * Declares the Refit routes for merchant registration and the contact form. ContactUsPageViewModel
 * builds a client with RestService.For and treats an error or false answer as a failure.
 */
using System.Threading.Tasks;
using MelviRia.DTOs;
using Refit;

namespace MelviRia.OnlineServices
{
    public interface IMerchantService
    {
        /// <summary>Result: false when the mail is already registered.</summary>
        [Post("/api/Merchant/RegistNewMerchant")]
        Task<Metadata<bool>> RegistNewMerchant([Body] MerchantDTO merchant);

        [Post("/api/Merchant/ContactUs")]
        Task<Metadata<bool>> ContactUs([Body] ContactUsDTO message);
    }
}
