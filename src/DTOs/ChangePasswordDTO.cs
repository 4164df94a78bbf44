/*
 * Request body for a password change: the account's mail, current password and new password.
 */
namespace MelviRia.DTOs
{
    public class ChangePasswordDTO
    {
        public string Email { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
