/*
 * Request body for the contact form, which ContactUsPageViewModel fills with the mail stored in
 * Settings.
 */
namespace MelviRia.DTOs
{
    public class ContactUsDTO
    {
        public string Mail { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }
    }
}
