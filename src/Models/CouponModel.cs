using System;

namespace MelviRia.Models
{
    /// <summary>
    /// A coupon as the offers page shows it.
    /// </summary>
    public class CouponModel
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public int MerchantID { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        public string ItemImage { get; set; }
    }
}
