/*
 * Request body that IRegisterService.MerchantLogin posts to sign a merchant in.
 */
namespace MelviRia.DTOs
{
    public class LoginDTO
    {
        public string Email { get; set; }

        public string Password { get; set; }
    }
}
