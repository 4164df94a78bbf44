namespace MelviRia.Models
{
    /// <summary>
    /// A saved card as the payment pages show it: its icon and masked number.
    /// </summary>
    public class PaymentMethodModel
    {
        public string IconName { get; set; }

        public string DisplayedTitle { get; set; }
    }
}
